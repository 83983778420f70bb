/*
 * The virtual registry tab and the script settings tab are set up, cleared and redrawn here. The
 * registry view is rebuilt by clearing its holder and adding a new UCR over
 * Current_RepackageAppV.virtualregistry, and its help uses a document loaded once at
 * initialization. For scripts, clearing empties ten path lists and resets every user and machine
 * script control. Display then adds the same standard executables to each list, binds them to the
 * path combo boxes and loads the script values. Clearout must run before Display, because Display
 * adds entries without removing earlier ones.
 */
#pragma warning disable 0067

using System.Management.Automation;
using System.Management.Automation.Host;
using System.Management.Automation.Runspaces;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using RichTextBox = System.Windows.Controls.RichTextBox;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        #region Virtual Registry

        /// <summary>
        /// This must run before VRegistry_Info_Click, which uses FD_AboutVRegistry without loading
        /// it.
        /// </summary>
        public void OneTimeInitialization_Tab_VRegistry()
        {
            // One time stuff for the regkeys
            FD_AboutVRegistry = FD_FromEmbedded(assname, "rtf/About_VRegistry.xaml");
            System.Windows.Controls.Image image1 = new System.Windows.Controls.Image();
            image1.Source = ImageSourceInfo24;
            VReg_Info.Content = image1;
        }

        /// <summary>
        /// Clears out the VRegistry UI portion, does it first.
        /// </summary>
        public void Clearout_PackageUI_Tab_VRegistry()
        {
            // Removing the children drops the previous UCR, so only one view is shown after a
            // redisplay.
            VRegistryHolder.Children.Clear();
        }

        /// <summary>
        /// Displays/Reloads the VRegistry UI portion.
        /// </summary>

        public void Display_Tab_VRegistry()
        {
            Clearout_PackageUI_Tab_VRegistry();
            // A new UCR is built over the current package's virtual registry on every call and
            // placed in grid row 0.
            UCR ucr = new UCR(Current_RepackageAppV.virtualregistry);
            Grid.SetRow(ucr, 0);
            VRegistryHolder.Children.Add(ucr);
        }

        public void CopyFromUI_Tab_VRegistry()
        {
        }

        // Information button
        private void VRegistry_Info_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox rtb = new RichTextBox();
            rtb.FontFamily = ImprovementsFontFamily;
            rtb.FontSize = ImprovementsFontSize;
            rtb.Foreground = ImprovementsColor;
            rtb.AcceptsReturn = false; rtb.AcceptsTab = false; rtb.AllowDrop = false; rtb.IsReadOnly = true;
            // The document loaded at initialization is used again instead of being read from the
            // assembly on each click.
            rtb.Document = FD_AboutVRegistry;
            AboutIssueType newdialog = new AboutIssueType("SellaLor: About SellaLor", "Regarding virtual registry.", rtb);

            // ShowDialog blocks until the help window is closed, unlike the non-blocking help
            // windows on the Improvements tab.
            newdialog.ShowDialog();
        }
        #endregion Virtual Registry

        #region Script

        /// <summary>
        /// Clears out the Script UI portion, does it first.
        /// </summary>
        public void Clearout_PackageUI_Tab_Scripts()
        {
            // The path lists are emptied first, then the user controls and then the machine
            // controls are reset.
            ClearAllScriptPathlists();

            ClearUserScripts();

            ClearMachineScripts();
        }

        private void ClearAllScriptPathlists()
        {
            // These ten lists are the same ones AddToAllScriptPathlists fills, one for each user
            // or machine script event.
            ScriptPathList_User_Publish.Clear();
            ScriptPathList_User_Unpublish.Clear();
            ScriptPathList_User_StartVE.Clear();
            ScriptPathList_User_TermVE.Clear();
            ScriptPathList_User_StartApp.Clear();
            ScriptPathList_User_TermApp.Clear();
            ScriptPathList_Machine_Add.Clear();
            ScriptPathList_Machine_Remove.Clear();
            ScriptPathList_Machine_Publish.Clear();
            ScriptPathList_Machine_Unpublish.Clear();
        }

        private void ClearUserScripts()
        {
            // The six user events are reset the same way: unchecked, empty path and arguments,
            // wait and rollback off, and the timeout disabled with no value.
            T_User_Publish.IsChecked = false;
            T_User_Publish_Path.Text = "";
            T_User_Publish_Arguments.Text = "";
            T_User_Publish_Wait.IsChecked = false;
            T_User_Publish_TimeoutUpDown.IsEnabled = false;
            T_User_Publish_Rollback.IsChecked = false;
            T_User_Publish_TimeoutUpDown.Value = null;

            T_User_Unpublish.IsChecked = false;
            T_User_Unpublish_Path.Text = "";
            T_User_Unpublish_Arguments.Text = "";
            T_User_Unpublish_Wait.IsChecked = false;
            T_User_Unpublish_TimeoutUpDown.IsEnabled = false;
            T_User_Unpublish_Rollback.IsChecked = false;
            T_User_Unpublish_TimeoutUpDown.Value = null;

            T_User_StartVE.IsChecked = false;
            T_User_StartVE_Path.Text = "";
            T_User_StartVE_Arguments.Text = "";
            // Only StartVE and StartApp have a RunInVe option to clear.
            T_User_StartVE_RunInVe.IsChecked = false;
            T_User_StartVE_Wait.IsChecked = false;
            T_User_StartVE_TimeoutUpDown.IsEnabled = false;
            T_User_StartVE_Rollback.IsChecked = false;
            T_User_StartVE_TimeoutUpDown.Value = null;

            T_User_TermVE.IsChecked = false;
            T_User_TermVE_Path.Text = "";
            T_User_TermVE_Arguments.Text = "";
            T_User_TermVE_Wait.IsChecked = false;
            T_User_TermVE_TimeoutUpDown.IsEnabled = false;
            T_User_TermVE_Rollback.IsChecked = false;
            T_User_TermVE_TimeoutUpDown.Value = null;

            T_User_StartApp.IsChecked = false;
            T_User_StartApp_Path.Text = "";
            T_User_StartApp_Arguments.Text = "";
            T_User_StartApp_RunInVe.IsChecked = false;
            T_User_StartApp_Wait.IsChecked = false;
            T_User_StartApp_TimeoutUpDown.IsEnabled = false;
            T_User_StartApp_Rollback.IsChecked = false;
            T_User_StartApp_TimeoutUpDown.Value = null;

            T_User_TermApp.IsChecked = false;
            T_User_TermApp_Path.Text = "";
            T_User_TermApp_Arguments.Text = "";
            T_User_TermApp_Wait.IsChecked = false;
            T_User_TermApp_TimeoutUpDown.IsEnabled = false;
            T_User_TermApp_Rollback.IsChecked = false;
            T_User_TermApp_TimeoutUpDown.Value = null;
        }

        private void ClearMachineScripts()
        {
            // The four machine events are reset the same way as the user events, but without a
            // RunInVe option.
            T_Machine_Add.IsChecked = false;
            T_Machine_Add_Path.Text = "";
            T_Machine_Add_Arguments.Text = "";
            T_Machine_Add_Wait.IsChecked = false;
            T_Machine_Add_TimeoutUpDown.IsEnabled = false;
            T_Machine_Add_Rollback.IsChecked = false;
            T_Machine_Add_TimeoutUpDown.Value = null;

            T_Machine_Remove.IsChecked = false;
            T_Machine_Remove_Path.Text = "";
            T_Machine_Remove_Arguments.Text = "";
            T_Machine_Remove_Wait.IsChecked = false;
            T_Machine_Remove_TimeoutUpDown.IsEnabled = false;
            T_Machine_Remove_Rollback.IsChecked = false;
            T_Machine_Remove_TimeoutUpDown.Value = null;

            T_Machine_Publish.IsChecked = false;
            T_Machine_Publish_Path.Text = "";
            T_Machine_Publish_Arguments.Text = "";
            T_Machine_Publish_Wait.IsChecked = false;
            T_Machine_Publish_TimeoutUpDown.IsEnabled = false;
            T_Machine_Publish_Rollback.IsChecked = false;
            T_Machine_Publish_TimeoutUpDown.Value = null;

            T_Machine_Unpublish.IsChecked = false;
            T_Machine_Unpublish_Path.Text = "";
            T_Machine_Unpublish_Arguments.Text = "";
            T_Machine_Unpublish_Wait.IsChecked = false;
            T_Machine_Unpublish_TimeoutUpDown.IsEnabled = false;
            T_Machine_Unpublish_Rollback.IsChecked = false;
            T_Machine_Unpublish_TimeoutUpDown.Value = null;
        }

        /// <summary>
        /// Displays/Reloads the Script UI portion.
        /// </summary>
        public void Display_Tab_Scripts()
        {
            // The standard paths are added to each list without clearing it first, so every call
            // without Clearout adds eleven more entries to each list.
            AddAllStandardToScriptPaths();

            DisplayFromUserScripts();
            DisplayFromMachineScripts();
        }

        private void AddAllStandardToScriptPaths()
        {
            // Each standard entry has no second value; the last entry is a relative path rather
            // than a bare executable name.
            AddToAllScriptPathlists(    new ScriptPath("Cmd.exe", null));
            AddToAllScriptPathlists(    new ScriptPath("Cscript.exe", null));
            AddToAllScriptPathlists(    new ScriptPath("Wscript.exe", null));
            AddToAllScriptPathlists(    new ScriptPath("VBscript.exe", null));
            AddToAllScriptPathlists(    new ScriptPath("PowerShell.exe", null));
            AddToAllScriptPathlists(    new ScriptPath("MSIexec.exe", null));
            AddToAllScriptPathlists(    new ScriptPath("REGEDIT.EXE", null));
            AddToAllScriptPathlists(    new ScriptPath("REG.EXE", null));
            AddToAllScriptPathlists(    new ScriptPath("Icacls.exe", null));
            AddToAllScriptPathlists(    new ScriptPath("Scriptrunner.exe", null));
            AddToAllScriptPathlists(    new ScriptPath(@"..\Scripts\ScriptLauncher.exe", null));

            // Binding each path box to its own list lets the user pick from the standard entries
            // for that event.
            T_User_Publish_Path.ItemsSource = ScriptPathList_User_Publish;
            T_User_Unpublish_Path.ItemsSource = ScriptPathList_User_Unpublish;
            T_User_StartVE_Path.ItemsSource = ScriptPathList_User_StartVE;
            T_User_TermVE_Path.ItemsSource = ScriptPathList_User_TermVE;
            T_User_StartApp_Path.ItemsSource = ScriptPathList_User_StartApp;
            T_User_TermApp_Path.ItemsSource = ScriptPathList_User_TermApp;

            T_Machine_Add_Path.ItemsSource = ScriptPathList_Machine_Add;
            T_Machine_Remove_Path.ItemsSource = ScriptPathList_Machine_Remove;
            T_Machine_Publish_Path.ItemsSource = ScriptPathList_Machine_Publish;
            T_Machine_Unpublish_Path.ItemsSource = ScriptPathList_Machine_Unpublish;
        }

        /// <summary>
        /// The same ScriptPath instance is added to all ten lists, so every list holds the same
        /// object rather than a copy.
        /// </summary>
        private void AddToAllScriptPathlists(ScriptPath thepath)
        {
            ScriptPathList_User_Publish.Add( thepath);
            ScriptPathList_User_Unpublish.Add( thepath);
            ScriptPathList_User_StartVE.Add( thepath);
            ScriptPathList_User_TermVE.Add( thepath);
            ScriptPathList_User_StartApp.Add( thepath);
            ScriptPathList_User_TermApp.Add( thepath);
            ScriptPathList_Machine_Add.Add( thepath);
            ScriptPathList_Machine_Remove.Add( thepath);
            ScriptPathList_Machine_Publish.Add( thepath);
            ScriptPathList_Machine_Unpublish.Add( thepath);
        }
        #endregion Script
    }
}
