/*
 * Shows application capability entries in a list inside a scroll viewer, swapping in a placeholder
 * when there are none. SetACList binds the entries and keeps them in _Items. The grid resize
 * handler then uses _Items to estimate how tall the list must be. The estimate counts the file,
 * MIME and URL associations in each entry's normal and Wow64 capability sets. A ButtonSpinner per
 * row edits the IsHidden value of the normal capabilities, where -1 means not specified and 0 or 1
 * are shown as numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using RepackageAppV;
using RepackageAppV.IAPP;



using System.Management.Automation.Runspaces;
using System.Management.Automation;

using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;


using System.Drawing;

using AppVManifestClasses;

using Xceed.Wpf.Toolkit;


namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_ApplicationCapabilities.xaml
    /// </summary>
    public partial class UserControl_ApplicationCapabilities : UserControl
    {

        /// <summary>
        /// Holds the list last passed to SetACList, which MyGrid_SizeChanged walks to compute the
        /// list height.
        /// </summary>
        List<IAPP_ApplicationCapability> _Items = new List<IAPP_ApplicationCapability>();

        public UserControl_ApplicationCapabilities()
        {
            InitializeComponent();
        }


        //
        // UI Stuff
        //

        System.Windows.Media.SolidColorBrush SpinnerBrushNotSpecified = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(106, 106, 106));
        /// <summary>
        /// Grey marks an IsHidden of -1 (not specified), and dark blue marks a set value of 0 or 1.
        /// </summary>
        System.Windows.Media.SolidColorBrush SpinnerBrushSpecified = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkBlue);


        public void SetACList(List<IAPP_ApplicationCapability> iaitems)
        {
            // The caller's list is bound by reference. A null list shows the placeholder.
            _Items = iaitems;

            T_ApplicationCapabilitiesList.ItemsSource = _Items;

            if ((_Items == null) || (_Items.Count == 0))
            {
                T_NoApplicationCapabilities.Visibility = Visibility.Visible;
                T_ApplicationCapabilitiesList.Visibility = Visibility.Collapsed;
            }
            else
            {
                T_NoApplicationCapabilities.Visibility = Visibility.Collapsed;
                T_ApplicationCapabilitiesList.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Wraps one entry in a new one-element list so both overloads share the same binding and
        /// visibility logic.
        /// </summary>
        public void SetACList(IAPP_ApplicationCapability item)
        {
            List<IAPP_ApplicationCapability> iaitems = new List<IAPP_ApplicationCapability>();
            iaitems.Add(item);
            SetACList(iaitems);
        }

        private void ApplicationCapabilities_IsHidden_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ButtonSpinner bs = sender as ButtonSpinner;

            // The entry is taken from the DataContext of the ListViewItem that the spinner's
            // DataContext holds.
            ListViewItem lvi = bs.DataContext as ListViewItem;
            IAPP_ApplicationCapability iaitem = lvi.DataContext as IAPP_ApplicationCapability;

            TextBlock tb = bs.Content as TextBlock;

            if (iaitem.CtItem.CapabilityGroup.Capabilities != null)
            {
                if (iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden == -1)
                {
                    tb.Text = iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden_NotSpecified;
                    tb.Foreground = SpinnerBrushNotSpecified;
                }
                else
                {
                    tb.Text = iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden.ToString();
                    tb.Foreground = SpinnerBrushSpecified;
                }
            }
            else
            {
                // With no normal capabilities the text is Hidden rather than Collapsed, so the row
                // keeps its layout space.
                tb.Visibility = Visibility.Hidden;
            }
        }

        private void ApplicationCapabilities_IsHidden_ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner bs = sender as ButtonSpinner;

            ListViewItem lvi = bs.DataContext as ListViewItem;
            IAPP_ApplicationCapability iaitem = lvi.DataContext as IAPP_ApplicationCapability;

            TextBlock tb = bs.Content as TextBlock;

            if (iaitem.CtItem.CapabilityGroup.Capabilities != null)
            {

                if (e.Direction == SpinDirection.Increase)
                {
                    // Increase stops at 1: -1 becomes 0, 0 becomes 1, and 1 stays 1. The number is
                    // shown in dark blue either way.
                    if (iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden < 1)
                    {
                        iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden += 1;
                    }

                    tb.Text = iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden.ToString();
                    tb.Foreground = SpinnerBrushSpecified;
                }
                else
                {
                    // Decrease stops at -1, so 0 becomes -1 and then shows the not-specified text
                    // in grey. A further Decrease leaves it at -1.
                    if (iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden >= 0)
                    {
                        iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden -= 1;
                    }

                    if (iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden >= 0)
                    {
                        tb.Text = iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden.ToString();
                        tb.Foreground = SpinnerBrushSpecified;
                    }
                    else
                    {
                        tb.Text = iaitem.CtItem.CapabilityGroup.Capabilities.IsHidden_NotSpecified;
                        tb.Foreground = SpinnerBrushNotSpecified;
                    }
                }
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The grid is kept 5 pixels smaller than the control each way. Any exception, such
                // as a negative size when the control is under 5 pixels, is dropped without
                // logging.
                MyGrid.Width = e.NewSize.Width - 5;
                MyGrid.Height = e.NewSize.Height - 5;
            }
            catch
            {
                return;
            }
        }

        private void MyGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                SV.Width = e.NewSize.Width;
                SV.Height = e.NewSize.Height;

                T_ApplicationCapabilitiesList.Width = e.NewSize.Width - 10;

                // Starts from 60 pixels. Each capability set whose present flag is 0 adds 90, and
                // each non-null association list adds 30 per entry plus one extra 30 row.
                double height = 60;

                foreach (IAPP_ApplicationCapability iaitem in _Items)
                {
                    if (iaitem.IsNormalCapabilitiesPresent == 0)
                    {
                        height += 90;

                        if (iaitem.CtItem.CapabilityGroup.Capabilities.FileAssociationList != null)
                        {
                            // For example, one entry with only a normal set holding 2 file
                            // associations, no MIME list and an empty URL list gives 60+90+90+30 =
                            // 270, then 280 after the final 10.
                            height += (iaitem.CtItem.CapabilityGroup.Capabilities.FileAssociationList.Count() + 1) * 30;
                        }
                        if (iaitem.CtItem.CapabilityGroup.Capabilities.MIMEAssociationList != null)
                        {
                            height += (iaitem.CtItem.CapabilityGroup.Capabilities.MIMEAssociationList.Count() + 1) * 30;
                        }
                        if (iaitem.CtItem.CapabilityGroup.Capabilities.URLAssociationList != null)
                        {
                            height += (iaitem.CtItem.CapabilityGroup.Capabilities.URLAssociationList.Count() + 1) * 30;
                        }
                    }

                    if (iaitem.IsWow64CapabilitiesPresent == 0)
                    {
                        height += 90;

                        // The Wow64 set is counted the same way as the normal set, so an entry
                        // with both sets adds both amounts.
                        if (iaitem.CtItem.CapabilityGroup.CapabilitiesWow64.FileAssociationList != null)
                        {
                            height += (iaitem.CtItem.CapabilityGroup.CapabilitiesWow64.FileAssociationList.Count() + 1) * 30;
                        }
                        if (iaitem.CtItem.CapabilityGroup.CapabilitiesWow64.MIMEAssociationList != null)
                        {
                            height += (iaitem.CtItem.CapabilityGroup.CapabilitiesWow64.MIMEAssociationList.Count() + 1) * 30;
                        }
                        if (iaitem.CtItem.CapabilityGroup.CapabilitiesWow64.URLAssociationList != null)
                        {
                            height += (iaitem.CtItem.CapabilityGroup.CapabilitiesWow64.URLAssociationList.Count() + 1) * 30;
                        }
                    }

                }

                height += 10;

                // The estimate never shrinks the list below the grid, so with a 500-high grid the
                // 280 from the example becomes 500.
                if (height < e.NewSize.Height)
                {
                    height = e.NewSize.Height;
                }

                T_ApplicationCapabilitiesList.Height = height;
            }
            catch (Exception ex)
            {
                // Errors are logged through MainWindow.DumpToEventlog instead of being rethrown.
                MainWindow.DumpToEventlog(3, "T_ApplicationCapabilitiesList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
                return;
            }
        }

        private void T_ApplicationCapabilitiesList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The column is kept 27 pixels narrower than the list, so a 500-wide list gets a
                // 473-wide column.
                T_ApplicationCapabilitiesList_Column.Width = e.NewSize.Width - 27;
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(3, "T_ApplicationCapabilitiesList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
                return;
            }
        }
    }
}
