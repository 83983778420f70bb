/*
 * Shows the explorer bar plugins of a browser in a list, or a placeholder text when that list is
 * null or empty. The single-item overload of SetExplorerBarList builds a one-element list and
 * passes it to the list overload. That overload binds the list, requests a redraw and swaps the
 * visibility of the two elements. A resize handler keeps both elements matched to the list's
 * bounds.
 */
namespace SellaLor.UserControls
{
    using RepackageAppV.IAPP;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using SellaLor;
    using SellaLor.UserControls;

    public partial class UserControl_BrowserPlugins_ExplorerBars : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Points at whatever list the caller last passed, so later changes by the caller are to
        /// the same instance.
        /// </summary>
        private List<IAPP_BrowserPlugin> _Items = new List<IAPP_BrowserPlugin>();

        public UserControl_BrowserPlugins_ExplorerBars()
        {
            this.InitializeComponent();
        }

        public void SetExplorerBarList(List<IAPP_BrowserPlugin> iaitems)
        {
            this._Items = iaitems;
            // List<T> raises no collection change events, so items added after binding only appear
            // after another call to this method.
            this.T_BrowserPlugin_ExplorerBarsList.ItemsSource = this._Items;
            this.T_BrowserPlugin_ExplorerBarsList.InvalidateVisual();
            if ((this._Items == null) || (this._Items.Count == 0))
            {
                this.T_NoBrowserPlugin_ExplorerBars.Visibility = System.Windows.Visibility.Visible;
                this.T_BrowserPlugin_ExplorerBarsList.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.T_NoBrowserPlugin_ExplorerBars.Visibility = System.Windows.Visibility.Hidden;
                this.T_BrowserPlugin_ExplorerBarsList.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public void SetExplorerBarList(IAPP_BrowserPlugin item)
        {
            List<IAPP_BrowserPlugin> iaitems = new List<IAPP_BrowserPlugin>();
            iaitems.Add(item);
            this.SetExplorerBarList(iaitems);
        }

        private void T_BrowserPlugin_ExplorerBarsList_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            try
            {
                // Any exception from resizing is logged through MainWindow.DumpToEventlog and not
                // passed on to WPF.
                this.T_NoBrowserPlugin_ExplorerBars.Width = e.NewSize.Width - 20.0;
                this.T_BrowserPlugin_ExplorerBarsList.Height = e.NewSize.Height;
            }
            catch (Exception exception)
            {
                MainWindow.DumpToEventlog(3, "T_BrowserPlugin_ExplorerBarsList_SizeChanged: " + exception.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
