/*
 * Shows an application's shell extensions in a list, or a placeholder text when there are none. It
 * starts in the empty state. SetShellExtensions replaces the bound list and AddSHellExtension
 * appends one item to it; each call rebinds the list and sets which element is visible.
 */
using RepackageAppV.IAPP;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_ShellExtensions.xaml
    /// </summary>
    public partial class UserControl_ShellExtensions : UserControl
    {
        public List<IAPP_ShellExtension> Items { get { return _Items; } }
        private List<IAPP_ShellExtension> _Items = new List<IAPP_ShellExtension>();
        public UserControl_ShellExtensions()
        {
            InitializeComponent();

            this.T_NoShellExtensions.Visibility = Visibility.Visible;
            this.T_ShellExtensions.Visibility = Visibility.Hidden;
        }

        public void SetShellExtensions(List<IAPP_ShellExtension> items)
        {
            this.T_ShellExtensions.ItemsSource = null;
            // The caller's list becomes the control's own, so later AddSHellExtension calls add to
            // that same instance and Items returns it.
            _Items = items;
            this.T_ShellExtensions.ItemsSource = this._Items;

            if  (items == null || items.Count == 0)
            {
                this.T_NoShellExtensions.Visibility = Visibility.Visible;
                this.T_ShellExtensions.Visibility = Visibility.Hidden;
            }
            else
            {
                this.T_NoShellExtensions.Visibility = Visibility.Hidden;
                this.T_ShellExtensions.Visibility = Visibility.Visible;
            }

            this.T_ShellExtensions.InvalidateVisual();
        }

        /// <summary>
        /// If SetShellExtensions was given null, a new list is started here. Resetting ItemsSource
        /// to null before rebinding is what makes the list show the added item, as the bound
        /// List&lt;T&gt; sends no change notices.
        /// </summary>
        public void AddSHellExtension( IAPP_ShellExtension item )
        {
            if (_Items == null)
            {
                _Items = new List<IAPP_ShellExtension>();   
            }
            _Items.Add(item);
            this.T_ShellExtensions.ItemsSource = null;
            this.T_ShellExtensions.ItemsSource = this._Items;

            if (_Items == null || _Items.Count == 0)
            {
                this.T_NoShellExtensions.Visibility = Visibility.Visible;
                this.T_ShellExtensions.Visibility = Visibility.Hidden;
            }
            else
            {
                this.T_NoShellExtensions.Visibility = Visibility.Hidden;
                this.T_ShellExtensions.Visibility = Visibility.Visible;
            }
        }

        private void T_ShellExtensions_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The column width is the new width minus 20, so a width of 400 gives 380; any
                // exception is logged with the UI_Resizing event ID instead of being raised.
                this.T_ShellExtensions_Column.Width = e.NewSize.Width - 20;
                this.T_ShellExtensions.Height = e.NewSize.Height;
            }
            catch (System.Exception ex)
            {
                MainWindow.DumpToEventlog(3, "T_ShellExtensions_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
