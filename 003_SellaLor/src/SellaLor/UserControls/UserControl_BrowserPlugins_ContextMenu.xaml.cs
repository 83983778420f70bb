/*
 * Shows browser plugin context-menu entries in a list, swapping in a placeholder text block when
 * there are none. A list overload binds entries directly, and a single-item overload wraps one
 * entry in a new list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SellaLor;

using RepackageAppV.IAPP;

namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_BrowserPlugins_ContextMenu.xaml
    /// </summary>
    public partial class UserControl_BrowserPlugins_ContextMenu : UserControl
    {
        private List<IAPP_BrowserPlugin> _Items = new List<IAPP_BrowserPlugin>();

        public UserControl_BrowserPlugins_ContextMenu()
        {
            InitializeComponent();
        }

        //
        // UI Stuff
        //

        public void SetContextMenuList(List<IAPP_BrowserPlugin> iaitems)
        {
            // The caller's list is bound by reference. Null or empty input shows the placeholder.
            _Items = iaitems;

            T_BrowserPlugin_ContextMenusList.ItemsSource = _Items;
            T_BrowserPlugin_ContextMenusList.InvalidateVisual();

            if ((_Items == null) || (_Items.Count == 0))
            {
                T_NoBrowserPlugin_ContextMenus.Visibility = Visibility.Visible;
                T_BrowserPlugin_ContextMenusList.Visibility = Visibility.Collapsed;
            }
            else
            {
                T_NoBrowserPlugin_ContextMenus.Visibility = Visibility.Collapsed;
                T_BrowserPlugin_ContextMenusList.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Builds a one-element list so both overloads share the same binding and visibility logic.
        /// </summary>
        public void SetContextMenuList(IAPP_BrowserPlugin item)
        {
            List<IAPP_BrowserPlugin> iaitems = new List<IAPP_BrowserPlugin>();
            iaitems.Add(item);
            SetContextMenuList(iaitems);
        }

        private void T_BrowserPlugin_ContextMenusList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The placeholder's width follows the list's new width minus 20, and the list's
                // height is set to its own new height.
                T_NoBrowserPlugin_ContextMenus.Width = e.NewSize.Width - 20;
                T_BrowserPlugin_ContextMenusList.Height = e.NewSize.Height;
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(3, "T_BrowserPlugin_ContextMenusList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
                return;
            }
        }
    }
}
