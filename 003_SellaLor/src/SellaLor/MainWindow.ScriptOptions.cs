/*
 * Keeps the script-option controls of the main window consistent with each other as the user edits
 * them. Each action has a checkbox that turns its path input, argument field and, for machine
 * actions, its button on or off, and paints its border transparent or light gray. Each action's
 * Wait checkbox turns its rollback option, timeout up/down and timeout label on or off. Selecting
 * in a path or application-id input checks that action's checkbox and clears its border. Opening
 * the argument tooltip of the machine publish or unpublish action passes that action's path
 * control to SetScriptArgumentsToolTipBasedOnPath. All of these handlers only read and write named
 * controls and the shared BlackBrush and GrayBrush.
 */
using System.Management.Automation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SellaLor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Passes the control whose tooltip is opening, together with the machine publish path
        /// control. SetScriptArgumentsToolTipBasedOnPath decides the tooltip text from that path.
        /// </summary>
        private void T_Machine_Publish_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            // Any exception from building the tooltip is caught and dropped. The tooltip then
            // keeps whatever content it already had, and nothing is reported.
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_Machine_Publish_Path);                
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Same as the publish tooltip handler, but reads the machine unpublish path control
        /// instead.
        /// </summary>
        private void T_Machine_Unpublish_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_Machine_Unpublish_Path);
            }
            catch
            {

            }
        }

        #region other unused events

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion 

        #region allowed / disallow wait checkboxes, show / hide timeout up/down number

        // user
        private void T_User_Publish_Wait_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true sends both false and an
            // indeterminate (null) state to the disabling branch.
            if(T_User_Publish_Wait.IsChecked == true)
            {
                // The rollback option only applies while the action waits for completion. It is
                // enabled together with the timeout controls and disabled together with them.
                T_User_Publish_Rollback.IsEnabled = true;
                // Foreground is set next to IsEnabled so the rollback text color follows its
                // state. The two brushes must stay paired across both branches.
                T_User_Publish_Rollback.Foreground = BlackBrush;

                // The timeout up/down and its label are switched as a pair, so the label never
                // looks active beside a disabled number box.
                T_User_Publish_TimeoutUpDown.IsEnabled = true;
                T_User_Publish_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                // This branch runs for unchecked and for indeterminate. Rollback and timeout are
                // locked, and the rollback text turns gray.
                T_User_Publish_Rollback.IsEnabled = false;
                T_User_Publish_Rollback.Foreground = GrayBrush;

                T_User_Publish_TimeoutUpDown.IsEnabled = false;
                T_User_Publish_TimeoutLabel.IsEnabled = false;
            }
        }
        /// <summary>
        /// Unpublish version of the wait rule: rollback and timeout are only usable while its Wait
        /// box is checked.
        /// </summary>
        private void T_User_Unpublish_Wait_Checked(object sender, RoutedEventArgs e)
        {
            if (T_User_Unpublish_Wait.IsChecked == true)
            {
                T_User_Unpublish_Rollback.IsEnabled = true;
                T_User_Unpublish_Rollback.Foreground = BlackBrush;

                T_User_Unpublish_TimeoutUpDown.IsEnabled = true;
                T_User_Unpublish_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_User_Unpublish_Rollback.IsEnabled = false;
                T_User_Unpublish_Rollback.Foreground = GrayBrush;

                T_User_Unpublish_TimeoutUpDown.IsEnabled = false;
                T_User_Unpublish_TimeoutLabel.IsEnabled = false;
            }
        }
        /// <summary>
        /// StartVE version: rollback, its text color, the timeout up/down and the timeout label all
        /// follow T_User_StartVE_Wait.
        /// </summary>
        private void T_User_StartVE_Wait_Checked(object sender, RoutedEventArgs e)
        {
            if (T_User_StartVE_Wait.IsChecked == true)
            {
                T_User_StartVE_Rollback.IsEnabled = true;
                T_User_StartVE_Rollback.Foreground = BlackBrush;

                T_User_StartVE_TimeoutUpDown.IsEnabled = true;
                T_User_StartVE_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_User_StartVE_Rollback.IsEnabled = false;
                T_User_StartVE_Rollback.Foreground = GrayBrush;

                T_User_StartVE_TimeoutUpDown.IsEnabled = false;
                T_User_StartVE_TimeoutLabel.IsEnabled = false;
            }
        }
        /// <summary>
        /// TermVE version of the same rule.
        /// </summary>
        private void T_User_TermVE_Wait_Checked(object sender, RoutedEventArgs e)
        {
            if (T_User_TermVE_Wait.IsChecked == true)
            {
                T_User_TermVE_Rollback.IsEnabled = true;
                T_User_TermVE_Rollback.Foreground = BlackBrush;

                T_User_TermVE_TimeoutUpDown.IsEnabled = true;
                T_User_TermVE_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_User_TermVE_Rollback.IsEnabled = false;
                T_User_TermVE_Rollback.Foreground = GrayBrush;

                T_User_TermVE_TimeoutUpDown.IsEnabled = false;
                T_User_TermVE_TimeoutLabel.IsEnabled = false;
            }
        }
        /// <summary>
        /// StartApp version of the same rule.
        /// </summary>
        private void T_User_StartApp_Wait_Checked(object sender, RoutedEventArgs e)
        {
            if (T_User_StartApp_Wait.IsChecked == true)
            {
                T_User_StartApp_Rollback.IsEnabled = true;
                T_User_StartApp_Rollback.Foreground = BlackBrush;

                T_User_StartApp_TimeoutUpDown.IsEnabled = true;
                T_User_StartApp_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_User_StartApp_Rollback.IsEnabled = false;
                T_User_StartApp_Rollback.Foreground = GrayBrush;

                T_User_StartApp_TimeoutUpDown.IsEnabled = false;
                T_User_StartApp_TimeoutLabel.IsEnabled = false;
            }
        }
        /// <summary>
        /// TermApp version; this is the last of the six user-action wait handlers.
        /// </summary>
        private void T_User_TermApp_Wait_Checked(object sender, RoutedEventArgs e)
        {
            if (T_User_TermApp_Wait.IsChecked == true)
            {
                T_User_TermApp_Rollback.IsEnabled = true;
                T_User_TermApp_Rollback.Foreground = BlackBrush;

                T_User_TermApp_TimeoutUpDown.IsEnabled = true;
                T_User_TermApp_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_User_TermApp_Rollback.IsEnabled = false;
                T_User_TermApp_Rollback.Foreground = GrayBrush;

                T_User_TermApp_TimeoutUpDown.IsEnabled = false;
                T_User_TermApp_TimeoutLabel.IsEnabled = false;
            }
        }

        // machine        
        private void T_Machine_Add_Wait_Checked(object sender, RoutedEventArgs e)
        {
            // Machine actions follow the same wait rule as user actions: Wait checked enables
            // rollback, black text and the timeout controls; otherwise they are disabled and the
            // text is gray.
            if (T_Machine_Add_Wait.IsChecked == true)
            {
                T_Machine_Add_Rollback.IsEnabled = true;
                T_Machine_Add_Rollback.Foreground = BlackBrush;

                T_Machine_Add_TimeoutUpDown.IsEnabled = true;
                T_Machine_Add_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_Machine_Add_Rollback.IsEnabled = false;
                T_Machine_Add_Rollback.Foreground = GrayBrush;

                T_Machine_Add_TimeoutUpDown.IsEnabled = false;
                T_Machine_Add_TimeoutLabel.IsEnabled = false;
            }
        }
        /// <summary>
        /// Machine remove version of the wait rule.
        /// </summary>
        private void T_Machine_Remove_Wait_Checked(object sender, RoutedEventArgs e)
        {
            if (T_Machine_Remove_Wait.IsChecked == true)
            {
                T_Machine_Remove_Rollback.IsEnabled = true;
                T_Machine_Remove_Rollback.Foreground = BlackBrush;

                T_Machine_Remove_TimeoutUpDown.IsEnabled = true;
                T_Machine_Remove_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_Machine_Remove_Rollback.IsEnabled = false;
                T_Machine_Remove_Rollback.Foreground = GrayBrush;

                T_Machine_Remove_TimeoutUpDown.IsEnabled = false;
                T_Machine_Remove_TimeoutLabel.IsEnabled = false;
            }
        }
        /// <summary>
        /// Machine publish version of the wait rule.
        /// </summary>
        private void T_Machine_Publish_Wait_Checked(object sender, RoutedEventArgs e)
        {
            if (T_Machine_Publish_Wait.IsChecked == true)
            {
                T_Machine_Publish_Rollback.IsEnabled = true;
                T_Machine_Publish_Rollback.Foreground = BlackBrush;

                T_Machine_Publish_TimeoutUpDown.IsEnabled = true;
                T_Machine_Publish_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_Machine_Publish_Rollback.IsEnabled = false;
                T_Machine_Publish_Rollback.Foreground = GrayBrush;

                T_Machine_Publish_TimeoutUpDown.IsEnabled = false;
                T_Machine_Publish_TimeoutLabel.IsEnabled = false;
            }
        }
        /// <summary>
        /// Machine unpublish version of the wait rule.
        /// </summary>
        private void T_Machine_Unpublish_Wait_Checked(object sender, RoutedEventArgs e)
        {
            if (T_Machine_Unpublish_Wait.IsChecked == true)
            {
                T_Machine_Unpublish_Rollback.IsEnabled = true;
                T_Machine_Unpublish_Rollback.Foreground = BlackBrush;

                T_Machine_Unpublish_TimeoutUpDown.IsEnabled = true;
                T_Machine_Unpublish_TimeoutLabel.IsEnabled = true;
            }
            else
            {
                T_Machine_Unpublish_Rollback.IsEnabled = false;
                T_Machine_Unpublish_Rollback.Foreground = GrayBrush;

                T_Machine_Unpublish_TimeoutUpDown.IsEnabled = false;
                T_Machine_Unpublish_TimeoutLabel.IsEnabled = false;
            }
        }
        #endregion

        #region coloring and check on editing command input

        // user

        private void T_User_Publish_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change in the path marks the action as chosen. Setting IsChecked to true
            // raises the checkbox's Checked event only when it was not already checked.
            T_User_Publish.IsChecked = true;
            // The border is cleared here directly, so it turns transparent whether or not a
            // Checked event was raised by the line above.
            T_User_Publish_Border.Background = new SolidColorBrush(Colors.Transparent);
        }
        private void T_User_Unpublish_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unpublish path: a selection change checks the action and clears its border.
            T_User_Unpublish.IsChecked = true;
            T_User_Unpublish_Border.Background = new SolidColorBrush(Colors.Transparent);
        }
        private void T_User_StartVE_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // StartVE path: a selection change checks the action and clears its border.
            T_User_StartVE.IsChecked = true;
            T_User_StartVE_Border.Background = new SolidColorBrush(Colors.Transparent);
        }
        private void T_User_TermVE_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // TermVE path: a selection change checks the action and clears its border.
            T_User_TermVE.IsChecked = true;
            T_User_TermVE_Border.Background = new SolidColorBrush(Colors.Transparent);
        }
        private void T_User_StartApp_ApplicationId_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // StartApp has two inputs, the application id and the path. A selection change in
            // either one checks the same action and clears the same border.
            T_User_StartApp.IsChecked = true;
            T_User_StartApp_Border.Background = new SolidColorBrush(Colors.Transparent);
        }
        private void T_User_StartApp_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Path input of StartApp; it has the same effect as its application-id handler.
            T_User_StartApp.IsChecked = true;
            T_User_StartApp_Border.Background = new SolidColorBrush(Colors.Transparent);
        }
        private void T_User_TermApp_ApplicationId_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // TermApp also has two inputs, and this application-id handler matches its path
            // handler.
            T_User_TermApp.IsChecked = true;
            T_User_TermApp_Border.Background = new SolidColorBrush(Colors.Transparent);
        }
        private void T_User_TermApp_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Path input of TermApp; it checks the action and clears the border.
            T_User_TermApp.IsChecked = true;
            T_User_TermApp_Border.Background = new SolidColorBrush(Colors.Transparent);
        }

        // machine

        private void T_Machine_Add_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Machine borders are cleared through Fill rather than Background. A change to the
            // color scheme must treat the user and machine borders separately.
            T_Machine_Add.IsChecked = true;
            T_Machine_Add_Border.Fill = new SolidColorBrush(Colors.Transparent);
        }
        private void T_Machine_Remove_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Machine remove path: a selection change checks the action and clears its border
            // fill.
            T_Machine_Remove.IsChecked = true;
            T_Machine_Remove_Border.Fill = new SolidColorBrush(Colors.Transparent);
        }
        private void T_Machine_Publish_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Machine publish path: a selection change checks the action and clears its border
            // fill.
            T_Machine_Publish.IsChecked = true;
            T_Machine_Publish_Border.Fill = new SolidColorBrush(Colors.Transparent);
        }
        private void T_Machine_Unpublish_Path_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Machine unpublish path: a selection change checks the action and clears its border
            // fill.
            T_Machine_Unpublish.IsChecked = true;
            T_Machine_Unpublish_Border.Fill = new SolidColorBrush(Colors.Transparent);
        }
        // user

        private void T_User_Publish_Checked(object sender, RoutedEventArgs e)
        {
            // A checked action shows a transparent border and editable inputs. Unchecked or
            // indeterminate shows a light gray border and locks the inputs.
            if (T_User_Publish.IsChecked == true)
            {
                T_User_Publish_Border.Background = new SolidColorBrush(Colors.Transparent);
                // Only IsEditable is switched on the path control, and it stays enabled. A later
                // selection in it can still reach the SelectionChanged handler, which checks the
                // action again.
                T_User_Publish_Path.IsEditable = true;
                T_User_Publish_Arguments.IsEnabled = true;
            }
            else
            {
                T_User_Publish_Border.Background = new SolidColorBrush(Colors.LightGray);
                // Typing into the path is blocked while the action is off, and the arguments field
                // is fully disabled.
                T_User_Publish_Path.IsEditable = false;
                T_User_Publish_Arguments.IsEnabled = false;
            }
        }
        private void T_User_Unpublish_Checked(object sender, RoutedEventArgs e)
        {
            // Unpublish follows the same checkbox rule as publish: transparent and editable when
            // checked, light gray and locked otherwise.
            if (T_User_Unpublish.IsChecked == true)
            {
                T_User_Unpublish_Border.Background = new SolidColorBrush(Colors.Transparent);
                T_User_Unpublish_Path.IsEditable = true;
                T_User_Unpublish_Arguments.IsEnabled = true;
            }
            else
            {
                T_User_Unpublish_Border.Background = new SolidColorBrush(Colors.LightGray);
                T_User_Unpublish_Path.IsEditable = false;
                T_User_Unpublish_Arguments.IsEnabled = false;
            }
        }
        private void T_User_StartVE_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // StartVE follows the same checkbox rule.
            if (T_User_StartVE.IsChecked == true)
            {
                T_User_StartVE_Border.Background = new SolidColorBrush(Colors.Transparent);
                T_User_StartVE_Path.IsEditable = true;
                T_User_StartVE_Arguments.IsEnabled = true;
            }
            else
            {
                T_User_StartVE_Border.Background = new SolidColorBrush(Colors.LightGray);
                T_User_StartVE_Path.IsEditable = false;
                T_User_StartVE_Arguments.IsEnabled = false;
            }
        }
        private void T_User_TermVE_Checked(object sender, RoutedEventArgs e)
        {
            // TermVE follows the same checkbox rule.
            if (T_User_TermVE.IsChecked == true)
            {
                T_User_TermVE_Border.Background = new SolidColorBrush(Colors.Transparent);
                T_User_TermVE_Path.IsEditable = true;
                T_User_TermVE_Arguments.IsEnabled = true;
            }
            else
            {
                T_User_TermVE_Border.Background = new SolidColorBrush(Colors.LightGray);
                T_User_TermVE_Path.IsEditable = false;
                T_User_TermVE_Arguments.IsEnabled = false;
            }
        }
        private void T_User_StartApp_Checked(object sender, RoutedEventArgs e)
        {
            // StartApp follows the same checkbox rule. Only the path and arguments are switched
            // here; the application-id input is left as it is.
            if (T_User_StartApp.IsChecked == true)
            {
                T_User_StartApp_Border.Background = new SolidColorBrush(Colors.Transparent);
                T_User_StartApp_Path.IsEditable = true;
                T_User_StartApp_Arguments.IsEnabled = true;
            }
            else
            {
                T_User_StartApp_Border.Background = new SolidColorBrush(Colors.LightGray);
                T_User_StartApp_Path.IsEditable = false;
                T_User_StartApp_Arguments.IsEnabled = false;
            }
        }
        private void T_User_TermApp_Checked(object sender, RoutedEventArgs e)
        {
            // TermApp follows the same checkbox rule, and its application-id input is likewise
            // left unchanged.
            if (T_User_TermApp.IsChecked == true)
            {
                T_User_TermApp_Border.Background = new SolidColorBrush(Colors.Transparent);
                T_User_TermApp_Path.IsEditable = true;
                T_User_TermApp_Arguments.IsEnabled = true;
            }
            else
            {
                T_User_TermApp_Border.Background = new SolidColorBrush(Colors.LightGray);
                T_User_TermApp_Path.IsEditable = false;
                T_User_TermApp_Arguments.IsEnabled = false;
            }
        }

        // machine

        private void T_Machine_Add_Checked(object sender, RoutedEventArgs e)
        {
            // Machine actions add a button to the controls switched by the checkbox. The button is
            // usable only while the action is checked.
            if (T_Machine_Add.IsChecked == true)
            {
                T_Machine_Add_Border.Fill = new SolidColorBrush(Colors.Transparent);
                T_Machine_Add_Path.IsEditable = true;
                T_Machine_Add_Arguments.IsEnabled = true;
                // Enabling the button here and disabling it in the else branch keeps it tied to
                // the checkbox. Nothing else in these handlers turns it back on.
                T_Machine_Add_Button.IsEnabled = true;
            }
            else
            {
                // Light gray fill, a locked path and disabled arguments mark the machine add
                // action as off.
                T_Machine_Add_Border.Fill = new SolidColorBrush(Colors.LightGray);
                T_Machine_Add_Path.IsEditable = false;
                T_Machine_Add_Arguments.IsEnabled = false;
                T_Machine_Add_Button.IsEnabled = false;
            }
        }
        /// <summary>
        /// Machine remove follows the same rule: its border fill, path editing, arguments and
        /// button all follow its checkbox.
        /// </summary>
        private void T_Machine_Remove_Checked(object sender, RoutedEventArgs e)
        {
            if (T_Machine_Remove.IsChecked == true)
            {
                T_Machine_Remove_Border.Fill = new SolidColorBrush(Colors.Transparent);
                T_Machine_Remove_Path.IsEditable = true;
                T_Machine_Remove_Arguments.IsEnabled = true;
                T_Machine_Remove_Button.IsEnabled = true;
            }
            else
            {
                T_Machine_Remove_Border.Fill = new SolidColorBrush(Colors.LightGray);
                T_Machine_Remove_Path.IsEditable = false;
                T_Machine_Remove_Arguments.IsEnabled = false;
                T_Machine_Remove_Button.IsEnabled = false;
            }
        }
        /// <summary>
        /// Machine publish follows the same rule. Its argument tooltip, handled above, reads this
        /// same path control.
        /// </summary>
        private void T_Machine_Publish_Checked(object sender, RoutedEventArgs e)
        {
            if (T_Machine_Publish.IsChecked == true)
            {
                T_Machine_Publish_Border.Fill = new SolidColorBrush(Colors.Transparent);
                T_Machine_Publish_Path.IsEditable = true;
                T_Machine_Publish_Arguments.IsEnabled = true;
                T_Machine_Publish_Button.IsEnabled = true;
            }
            else
            {
                T_Machine_Publish_Border.Fill = new SolidColorBrush(Colors.LightGray);
                T_Machine_Publish_Path.IsEditable = false;
                T_Machine_Publish_Arguments.IsEnabled = false;
                T_Machine_Publish_Button.IsEnabled = false;
            }
        }
        /// <summary>
        /// Machine unpublish follows the same rule, and it also supplies the path used by its
        /// argument tooltip.
        /// </summary>
        private void T_Machine_Unpublish_Checked(object sender, RoutedEventArgs e)
        {
            if (T_Machine_Unpublish.IsChecked == true)
            {
                T_Machine_Unpublish_Border.Fill = new SolidColorBrush(Colors.Transparent);
                T_Machine_Unpublish_Path.IsEditable = true;
                T_Machine_Unpublish_Arguments.IsEnabled = true;
                T_Machine_Unpublish_Button.IsEnabled = true;
            }
            else
            {
                // With unpublish off, its fill turns light gray and the path, arguments and button
                // are all locked until the checkbox is checked again.
                T_Machine_Unpublish_Border.Fill = new SolidColorBrush(Colors.LightGray);
                T_Machine_Unpublish_Path.IsEditable = false;
                T_Machine_Unpublish_Arguments.IsEnabled = false;
                T_Machine_Unpublish_Button.IsEnabled = false;
            }
        }

        #endregion
    }
}
