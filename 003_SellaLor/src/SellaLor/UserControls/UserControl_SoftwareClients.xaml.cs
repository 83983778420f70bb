/*
 * Shows five lists of software clients (e-mail, browser, media player, instant messaging, Java
 * virtual machine), plus a placeholder when none of them has items. Each public setter passes its
 * typed list to one shared helper. The helper binds the list and shows or collapses it, then
 * checks all five lists to decide whether the placeholder shows. The lists start collapsed, so a
 * list that is never set stays hidden and counts as empty.
 */
using RepackageAppV.IAPP;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor.UserControls
{
    /// <summary>
    /// Interaction logic for UserControl_SoftwareClients.xaml: one list for each kind of software client.
    /// </summary>
    public partial class UserControl_SoftwareClients : UserControl
    {
        public UserControl_SoftwareClients()
        {
            InitializeComponent();
            // All five lists start collapsed. The placeholder is not set here, so until the first
            // setter call its state comes from the markup.
            T_EmailList.Visibility = Visibility.Collapsed;
            T_BrowserList.Visibility = Visibility.Collapsed;
            T_MediaPlayerList.Visibility = Visibility.Collapsed;
            T_InstantMessagingList.Visibility = Visibility.Collapsed;
            T_JavaVirtualMachineList.Visibility = Visibility.Collapsed;
        }

        public void SetEmailList(List<IAPP_SoftwareClient_Email> iaitems)
        {
            SetOneList(T_EmailList, iaitems);
        }

        public void SetBrowserList(List<IAPP_SoftwareClient_Browser> iaitems)
        {
            SetOneList(T_BrowserList, iaitems);
        }

        public void SetMediaPlayerList(List<IAPP_SoftwareClient_MediaPlayer> iaitems)
        {
            SetOneList(T_MediaPlayerList, iaitems);
        }

        public void SetInstantMessagingList(List<IAPP_SoftwareClient_InstantMessaging> iaitems)
        {
            SetOneList(T_InstantMessagingList, iaitems);
        }

        public void SetJavaVirtualMachineList(List<IAPP_SoftwareClient_JavaVirtualMachine> iaitems)
        {
            SetOneList(T_JavaVirtualMachineList, iaitems);
        }

        /// <summary>
        /// Takes the non-generic ICollection so each typed List&lt;T&gt; fits and still gives Count
        /// without the element type.
        /// </summary>
        private void SetOneList(ListView list, ICollection iaitems)
        {
            list.ItemsSource = iaitems;
            // Null and an empty list both collapse the list. The source is assigned before this,
            // so a list set earlier is replaced either way.
            if (iaitems == null || iaitems.Count == 0)
            {
                list.Visibility = Visibility.Collapsed;
            }
            else
            {
                list.Visibility = Visibility.Visible;
            }
            // Checks all five lists, not only the one just set. For example, setting an empty
            // e-mail list while browsers are visible keeps the placeholder collapsed.
            if (T_EmailList.Visibility == Visibility.Collapsed && T_BrowserList.Visibility == Visibility.Collapsed && T_MediaPlayerList.Visibility == Visibility.Collapsed
                && T_InstantMessagingList.Visibility == Visibility.Collapsed && T_JavaVirtualMachineList.Visibility == Visibility.Collapsed)
            {
                T_NoSoftwareClients.Visibility = Visibility.Visible;
            }
            else
            {
                T_NoSoftwareClients.Visibility = Visibility.Collapsed;
            }
        }
    }
}
