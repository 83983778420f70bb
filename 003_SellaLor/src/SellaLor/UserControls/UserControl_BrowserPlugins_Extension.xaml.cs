/*
 * Binds the browser extensions to a list view, with placeholder text instead when there are none.
 * Callers use SetExtensionsList, passing either a full list or one extension. The single-extension
 * form wraps its argument and reuses the list form, which binds the list and shows the list or the
 * placeholder. A resize handler fits the placeholder width and the list height to the new size of
 * the list.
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

    public partial class UserControl_BrowserPlugins_Extension : System.Windows.Controls.UserControl
    {
        private List<IAPP_BrowserPlugin> _Items = new List<IAPP_BrowserPlugin>();

        public UserControl_BrowserPlugins_Extension()
        {
            this.InitializeComponent();
        }

        public void SetExtensionsList(List<IAPP_BrowserPlugin> iaitems)
        {
            this._Items = iaitems;
            this.T_BrowserPlugin_ExtensionsList.ItemsSource = this._Items;
            this.T_BrowserPlugin_ExtensionsList.InvalidateVisual();
            // The Count check runs only when the list is not null, so a null argument takes the
            // placeholder branch without throwing.
            if ((this._Items == null) || (this._Items.Count == 0))
            {
                this.T_NoBrowserPlugin_Extensions.Visibility = System.Windows.Visibility.Visible;
                this.T_BrowserPlugin_ExtensionsList.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                this.T_NoBrowserPlugin_Extensions.Visibility = System.Windows.Visibility.Hidden;
                this.T_BrowserPlugin_ExtensionsList.Visibility = System.Windows.Visibility.Visible;
            }
        }

        public void SetExtensionsList(IAPP_BrowserPlugin item)
        {
            // A fresh list per call means the previous binding is always dropped, never appended
            // to.
            List<IAPP_BrowserPlugin> iaitems = new List<IAPP_BrowserPlugin>();
            iaitems.Add(item);
            this.SetExtensionsList(iaitems);
        }

        private void T_BrowserPlugin_ExtensionsList_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            try
            {
                // For example, a list resized to 300 wide gives a placeholder 280 wide; the list
                // height is set to its own new height.
                this.T_NoBrowserPlugin_Extensions.Width = e.NewSize.Width - 20.0;
                this.T_BrowserPlugin_ExtensionsList.Height = e.NewSize.Height;
            }
            catch (Exception exception)
            {
                MainWindow.DumpToEventlog(3, "T_BrowserPlugin_ExtensionsList_SizeChanged: " + exception.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
            }
        }
    }
}
