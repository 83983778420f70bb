/*
 * Lists IAPP_Shortcut entries and lets the user step two settings of each shortcut with
 * ButtonSpinner controls in its row. SetShortcutList binds a list, AddShortcutToList appends to
 * that same list, and both switch between T_ShortcutList and the T_NoShortcuts placeholder. For
 * each spinner, a DataContextChanged handler paints its starting text and colour. A Spin handler
 * moves the setting one step through a fixed cycle that includes an unspecified state, then
 * repaints. Unspecified values are drawn grey and set ones dark blue.
 */
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace SellaLor
{
    /// <summary>
    /// Interaction logic for UserControl_Shortcuts.xaml
    /// </summary>
    /// 
    public partial class UserControl_Shortcuts : UserControl
    {
        /// <summary>
        /// Holds the list passed to SetShortcutList by reference; it is null until that call.
        /// </summary>
        List<IAPP_Shortcut> _iashortlist;

        /// <summary>
        /// The spin handlers change the IAPP_Shortcut objects in this list in place, so this getter
        /// returns them with the user's edits applied.
        /// </summary>
        public List<IAPP_Shortcut> edited_shortcutlist
        {
            get { return _iashortlist; }
        }

        /// <summary>
        /// Grey marks a setting in the unspecified state and dark blue a set one; both brushes are
        /// shared by every row.
        /// </summary>
        SolidColorBrush SpinnerBrushNotSpecified = new SolidColorBrush(Color.FromRgb(106, 106, 106));
        SolidColorBrush SpinnerBrushSpecified = new SolidColorBrush(Colors.DarkBlue);

        public UserControl_Shortcuts()
        {
            InitializeComponent();
            T_NoShortcuts.Visibility = Visibility.Visible;
            T_ShortcutList.Visibility = Visibility.Hidden;
        }



        public void SetShortcutList(List<IAPP_Shortcut> iashortlist)
        {
            _iashortlist = iashortlist;
            T_ShortcutList.ItemsSource = _iashortlist;
            if (_iashortlist == null || _iashortlist.Count == 0)
            {
                T_NoShortcuts.Visibility = Visibility.Visible;
                T_ShortcutList.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoShortcuts.Visibility = Visibility.Hidden;
                T_ShortcutList.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// SetShortcutList must have been called with a non-null list first, because this method
        /// appends to _iashortlist without creating it.
        /// </summary>
        public void AddShortcutToList(IAPP_Shortcut iasc)
        {
            // Clearing ItemsSource before reassigning the same list makes the view rebuild, so the
            // appended item appears.
            T_ShortcutList.ItemsSource = null;
            _iashortlist.Add(iasc);
            T_ShortcutList.ItemsSource = _iashortlist;
            if (_iashortlist == null || _iashortlist.Count == 0)
            {
                T_NoShortcuts.Visibility = Visibility.Visible;
                T_ShortcutList.Visibility = Visibility.Hidden;
            }
            else
            {
                T_NoShortcuts.Visibility = Visibility.Hidden;
                T_ShortcutList.Visibility = Visibility.Visible;
            }
        }

        private void ShortcutAUMexFromShow_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ButtonSpinner _buttonspinner = sender as ButtonSpinner;
            // The spinner's DataContext is the ListViewItem of its row, and that item's
            // DataContext is the shortcut being edited.
            IAPP_Shortcut iashort = ((_buttonspinner.DataContext as ListViewItem).DataContext as IAPP_Shortcut);
            TextBlock _text = _buttonspinner.Content as TextBlock;
            // This handler only reads the setting; the colour follows the Specified flag rather
            // than the text.
            string ctxt = iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallAsText;
            _text.Text = ctxt;
            if (!iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallSpecified)
                _text.Foreground = SpinnerBrushNotSpecified;
            else
                _text.Foreground = SpinnerBrushSpecified;
        }

        private void ShortcutAUMexFromShow_ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner _buttonspinner = sender as ButtonSpinner;
            IAPP_Shortcut iashort = ((_buttonspinner.DataContext as ListViewItem).DataContext as IAPP_Shortcut);
            TextBlock _text = _buttonspinner.Content as TextBlock;
            // Increase moves through the order Not Specified, True, False and back to Not
            // Specified, choosing the next text from the current Specified flag and value.
            if (e.Direction == SpinDirection.Increase)
            {
                //inc
                if (!iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallSpecified)
                    iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallAsText = "True";
                else if (iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstall == true)
                    iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallAsText = "False";
                else
                    iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallAsText = "Not Specified";
            }
            else
            {
                // Decrease walks the same order backwards: unspecified goes to False, True goes to
                // Not Specified, and False goes to True.
                if (!iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallSpecified)
                    iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallAsText = "False";
                else if (iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstall == true)
                    iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallAsText = "Not Specified";
                else
                    iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallAsText = "True";
            }
            // The text shown is read back from the property rather than taken from the string just
            // written.
            _text.Text = iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallAsText;
            if (!iashort.CTShortcut.AppUserModelExcludeFromShowInNewInstallSpecified)
                _text.Foreground = SpinnerBrushNotSpecified;
            else
                _text.Foreground = SpinnerBrushSpecified;
        }

        private void ShortcutShowCommand_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ButtonSpinner _buttonspinner = sender as ButtonSpinner;
            IAPP_Shortcut iashort = ((_buttonspinner.DataContext as ListViewItem).DataContext as IAPP_Shortcut);
            TextBlock _text = _buttonspinner.Content as TextBlock;
            string ctxt = iashort.CTShortcut.ShowCommandAsText;
            _text.Text = ctxt;
            if (!iashort.CTShortcut.ShowCommandSpecified)
                _text.Foreground = SpinnerBrushNotSpecified;
            else
                _text.Foreground = SpinnerBrushSpecified;
        }

        private void ShortcutShowCommand_ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            ButtonSpinner _buttonspinner = sender as ButtonSpinner;
            IAPP_Shortcut iashort = ((_buttonspinner.DataContext as ListViewItem).DataContext as IAPP_Shortcut);
            TextBlock _text = _buttonspinner.Content as TextBlock;
            // Decrease cycles unspecified, 1, 3, 7 and back to unspecified. Increase runs the
            // reverse: unspecified, 7, 3, 1, unspecified. A ShowCommand value other than 1, 3 or 7
            // matches no case, so spinning leaves it unchanged.
            if (e.Direction == SpinDirection.Decrease)
            {
                if (!iashort.CTShortcut.ShowCommandSpecified)
                {
                    // From unspecified, Decrease starts the cycle at 1 and marks the value as
                    // specified.
                    iashort.CTShortcut.ShowCommand = 1;
                    iashort.CTShortcut.ShowCommandSpecified = true;
                }
                else
                {
                    switch (iashort.CTShortcut.ShowCommand)
                    {
                        case 1:
                            iashort.CTShortcut.ShowCommand = 3;
                            break;
                        case 3:
                            iashort.CTShortcut.ShowCommand = 7;
                            break;
                        case 7:
                            // Clearing the flag leaves ShowCommand at 7; the next spin from
                            // unspecified overwrites it.
                            iashort.CTShortcut.ShowCommandSpecified = false;
                            break;
                    }
                }
            }
            else
            {
                if (!iashort.CTShortcut.ShowCommandSpecified)
                {
                    // From unspecified, Increase starts at 7, the other end of the cycle.
                    iashort.CTShortcut.ShowCommand = 7;
                    iashort.CTShortcut.ShowCommandSpecified = true;
                }
                else
                {
                    switch (iashort.CTShortcut.ShowCommand)
                    {
                        case 1:
                            // After 1, Increase returns to unspecified, closing the cycle.
                            iashort.CTShortcut.ShowCommandSpecified = false;
                            break;
                        case 3:
                            iashort.CTShortcut.ShowCommand = 1;
                            break;
                        case 7:
                            iashort.CTShortcut.ShowCommand = 3;
                            break;
                    }
                }

            }
            // Reads the text from the shortcut after the change, so it matches the new value and
            // flag.
            _text.Text = iashort.CTShortcut.ShowCommandAsText;
            if (!iashort.CTShortcut.ShowCommandSpecified)
                _text.Foreground = SpinnerBrushNotSpecified;
            else
                _text.Foreground = SpinnerBrushSpecified;
        }

        private void T_ShortcutList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                // The column is 2 narrower than the new width, e.g. 400 gives 398.
                T_ShortCutList_Column.Width = (e.NewSize.Width) - 2d;
                T_ShortcutList.Height = (e.NewSize.Height);
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so it does not escape the layout event.
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "T_ShortcutList_SizeChanged: " + ex.Message, MainWindow.AppEventIDs.EvT_Error);
            }
        }
    }
}
