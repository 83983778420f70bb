/*
 * Displays a browser's tool bands in a list view, or placeholder text when there are none.
 * SetToolBandList takes a list or a single tool band; the single form packs it into a new list and
 * calls the list form. The list form stores the list, binds it, requests a redraw and toggles
 * which element is visible. A size-change handler adjusts the placeholder and the list whenever
 * the list is resized.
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

    public partial class UserControl_BrowserPlugins_ToolBand : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Starts as an empty list and is then replaced by whatever SetToolBandList receives,
        /// including null.
        /// </summary>
        private List<IAPP_BrowserPlugin> _Items = new List<IAPP_BrowserPlugin>();

        public UserControl_BrowserPlugins_ToolBand()
        {
            this.InitializeComponent();
        }

        public void SetToolBandList(List<IAPP_BrowserPlugin> iaitems)
        {
            this._Items = iaitems;
            this.T_BrowserPlugin_ToolBandsList.ItemsSource = this._Items;
            // Asks WPF to redraw the list with its new source.
            this.T_BrowserPlugin_ToolBandsList.InvalidateVisual();
            if ((this._Items == null) || (this._Items.Count == 0))
            {
                this.T_NoBrowserPlugin_ToolBands.Visibility = System.Windows.Visibility.Visible;
                this.T_BrowserPlugin_ToolBandsList.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.T_NoBrowserPlugin_ToolBands.Visibility = System.Windows.Visibility.Hidden;
                this.T_BrowserPlugin_ToolBandsList.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public void SetToolBandList(IAPP_BrowserPlugin item)
        {
            List<IAPP_BrowserPlugin> iaitems = new List<IAPP_BrowserPlugin>();
            iaitems.Add(item);
            // Delegating keeps the visibility rules in the list overload only.
            this.SetToolBandList(iaitems);
        }

        private void T_BrowserPlugin_ToolBandsList_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            try
            {
                this.T_NoBrowserPlugin_ToolBands.Width = e.NewSize.Width - 20.0;
                this.T_BrowserPlugin_ToolBandsList.Height = e.NewSize.Height;
            }
            catch (Exception exception)
            {
                // Resize errors are written to the event log and swallowed so layout carries on.
                MainWindow.DumpToEventlog(3, "T_BrowserPlugin_ToolBandsList_SizeChanged: " + exception.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
