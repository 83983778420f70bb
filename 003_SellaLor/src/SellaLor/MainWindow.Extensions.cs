/*
 * Builds and refreshes the Extensions tab of the package editor from the App-V package currently
 * loaded in Current_RepackageAppV. The OneTimeInitialization_* methods set icons and hidden states
 * once. Clearout_PackageUI_Tab_Extensions hides the lists and buttons between packages.
 * Display_Tab_Extensions shows them again and fills each list control from the IAPP collections.
 * The click and spin handlers change the shared package object in place: its IAPP collections, its
 * in-memory manifest, its ingredient list and its file-system metadata. They assume a package is
 * loaded, so the tab should only be reachable after Display_Tab_Extensions has run.
 */
#pragma warning disable CS1591

namespace SellaLor {
    using AppVManifestClasses;
    using Microsoft.Win32;
    using RepackageAppV;
    using RepackageAppV.IAPP;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Management.Automation;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        #region X_EXPERIENCE_UTILITY

        #region EM_PackageUI_TabExtensions

        /// <summary>
        /// Runs once at window setup. The URL protocol list and its Disable button start hidden so
        /// nothing shows before a package has been displayed.
        /// </summary>
        internal void OneTimeInitialization_ExtURLProtocols() {
            ExtURLProtocols_Info.Content = new Image { Source = ImageSourceInfo24 };    // it is cheaper to put this in a content property, than to have Visual Studio parse reference it. It parses every image reference while writing your source code. Fewer images = faster working env.

            // Stays hidden until Display_Tab_Extensions makes it visible.
            T_Ext2_UrlProtocolList.Visibility = System.Windows.Visibility.Hidden;
            ExtURLProtocols_Disable.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// Same pattern as the other initializers: put the shared 24-pixel info icon into the
        /// button and keep the list hidden until a package is shown.
        /// </summary>
        internal void OneTimeInitialization_ExtSoftwareClients() {
            ExtSoftwareClients_Info.Content = new Image { Source = ImageSourceInfo24 };

            T_Ext2_SoftwareClientsList.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// The capabilities list starts hidden and is revealed later by Display_Tab_Extensions.
        /// </summary>
        internal void OneTimeInitialization_ExtApplicationCapabilities() {
            ExtApplicationCapabilities_Info.Content = new Image { Source = ImageSourceInfo24 };

            T_Ext2_ApplicationCapabilitiesList.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// The AppPaths group has both an info icon and a plus icon, because new AppPath entries
        /// can be added from the UI through ExtAppPaths_Plus_Click.
        /// </summary>
        internal void OneTimeInitialization_ExtAppPaths() {
            ExtAppPaths_Info.Content = new Image { Source = ImageSourceInfo24 };
            ExtAppPaths_Plus.Content = new Image { Source = ImageSourcePlus24 };
        }
        internal void OneTimeInitialization_ExtCOMs() {
            ExtCOM_Info.Content = new Image { Source = ImageSourceInfo24 };
        }
        /// <summary>
        /// Fonts get a plus icon for ExtFonts_Plus_Click. The Disable button starts hidden and is
        /// shown again only when the loaded package has at least one font.
        /// </summary>
        internal void OneTimeInitialization_ExtFonts() {
            ExtFonts_Info.Content = new Image { Source = ImageSourceInfo24 };
            ExtFonts_Plus.Content = new Image { Source = ImageSourcePlus24 };
            ExtFonts_Disable.Visibility = System.Windows.Visibility.Hidden;
        }
        internal void OneTimeInitialization_ExtServices() {
            ExtServices_Info.Content = new Image { Source = ImageSourceInfo24 };
        }
        internal void OneTimeInitialization_ExtEnvironmentVariables() {
            ExtEnvironmentVariables_Info.Content = new Image { Source = ImageSourceInfo24 };
        }
        internal void OneTimeInitialization_ExtSxSAssemblies() {
            ExtSxSAssemblies_Info.Content = new Image { Source = ImageSourceInfo24 };
        }
        /// <summary>
        /// The shell extension Disable button starts hidden. Display_Tab_Extensions shows it only
        /// when the package has shell extensions.
        /// </summary>
        internal void OneTimeInitialization_ExtShellExtensions() {
            ExtShellExtensions_Info.Content = new Image { Source = ImageSourceInfo24 };
            ExtShellExtensions_Disable.Visibility = Visibility.Hidden;
        }
        internal void OneTimeInitialization_ExtBrowserPlugins() {
            ExtBrowserPlugins_Info.Content = new Image { Source = ImageSourceInfo24 };
        }
        internal void OneTimeInitialization_ExtActiveXs() {
            ExtActiveXs_Info.Content = new Image { Source = ImageSourceInfo24 };
        }
        /// <summary>
        /// Puts the tab back into its empty state, for example before another package is loaded.
        /// List controls and their Plus and Disable buttons are hidden, so stale entries from a
        /// previous package are not seen.
        /// </summary>
        public void Clearout_PackageUI_Tab_Extensions() {
            ExtShortcuts_Plus.Visibility = Visibility.Hidden;
            ExtShortcuts_Disable.Visibility = Visibility.Hidden;
            T_Ext2_ShortcutList.Visibility = Visibility.Hidden;
            ExtFileTypeAssocations_Plus.Visibility = Visibility.Hidden;
            T_Ext2_FileTypeAssociationList.Visibility = Visibility.Hidden;
            T_Ext2_UrlProtocolList.Visibility = Visibility.Hidden;
            ExtURLProtocols_Disable.Visibility = Visibility.Hidden;
            T_Ext2_SoftwareClientsList.Visibility = Visibility.Hidden;
            T_Ext2_ApplicationCapabilitiesList.Visibility = Visibility.Hidden;
            ExtAppPaths_Plus.Visibility = Visibility.Hidden;
            T_Ext2_AppPathList.Visibility = Visibility.Hidden;
            T_Ext2_COMList.Visibility = Visibility.Hidden;
            ExtFonts_Plus.Visibility = Visibility.Hidden;
            T_Ext2_FontList.Visibility = Visibility.Hidden;
            ExtFonts_Disable.Visibility = Visibility.Hidden;
            T_Ext2_ServiceList.Visibility = Visibility.Hidden;
            T_Ext2_EnvironmentVariablesIncludeList.Visibility = Visibility.Hidden;
            T_Ext2_EnvironmentVariablesDeleteList.Visibility = Visibility.Hidden;
            T_Ext2_SxSAssemblies.Visibility = Visibility.Hidden;
            T_Ext2_ShellExtensions.Visibility = Visibility.Hidden;
            ExtShellExtensions_Disable.Visibility = Visibility.Hidden;
            T_Exp2_BrowserPlugins_ContextMenus.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_Extensions.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_BHOs.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_ExplorerBars.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_ToolBands.Visibility = Visibility.Visible;
            T_Ext2_ActiveXsList.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Every control is made visible first. Then, when the manifest, its extensions and the
        /// IAPP model are all present, each list control is handed its IAPP collection. The
        /// per-category Disable buttons are re-evaluated so they show only when there is something
        /// to remove. If any of those objects is null, the lists keep whatever content they held
        /// before and only the visibility changes apply.
        /// </summary>
        public void Display_Tab_Extensions() {
            T_Ext2_ShortcutList.Visibility = Visibility.Visible;
            ExtShortcuts_Plus.Visibility = Visibility.Visible;
            ExtShortcuts_Disable.Visibility = Visibility.Visible;
            T_Ext2_FileTypeAssociationList.Visibility = Visibility.Visible;
            ExtFileTypeAssocations_Plus.Visibility = Visibility.Visible;
            ExtFileTypeAssocations_Disable.Visibility = Visibility.Visible;
            T_Ext2_UrlProtocolList.Visibility = Visibility.Visible;
            ExtURLProtocols_Disable.Visibility = Visibility.Visible;
            T_Ext2_COMList.Visibility = Visibility.Visible;
            T_Ext2_SoftwareClientsList.Visibility = Visibility.Visible;
            T_Ext2_ApplicationCapabilitiesList.Visibility = Visibility.Visible;
            T_Ext2_AppPathList.Visibility = Visibility.Visible;
            ExtAppPaths_Plus.Visibility = Visibility.Visible;
            T_Ext2_FontList.Visibility = Visibility.Visible;
            ExtFonts_Plus.Visibility = Visibility.Visible;
            ExtFonts_Disable.Visibility = Visibility.Visible;
            T_Ext2_ServiceList.Visibility = Visibility.Visible;
            T_Ext2_EnvironmentVariablesIncludeList.Visibility = Visibility.Visible;
            T_Ext2_EnvironmentVariablesDeleteList.Visibility = Visibility.Visible;
            T_Ext2_SxSAssemblies.Visibility = Visibility.Visible;
            ExtShellExtensions_Disable.Visibility = Visibility.Visible;
            T_Ext2_ShellExtensions.Visibility = Visibility.Visible;
            ExtShellExtensions_Disable.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_ContextMenus.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_Extensions.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_BHOs.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_ExplorerBars.Visibility = Visibility.Visible;
            T_Exp2_BrowserPlugins_ToolBands.Visibility = Visibility.Visible;
            T_Ext2_ActiveXsList.Visibility = Visibility.Visible;

            // Package Metadata:
            if (Current_RepackageAppV.appxmanifest != null) {
                // All of these levels must be non-null before any list is filled. Otherwise the
                // method ends after the visibility block.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest != null) {
                    if (Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions != null) {
                        if (Current_RepackageAppV != null) {
                            if (Current_RepackageAppV.iapp != null) {
                                // The IAPP Virtual Extensions:
                                T_Ext2_ShortcutList.SetShortcutList(Current_RepackageAppV.iapp.Shortcuts.Items);
                                // The shortcut Disable button is shown only when the list control
                                // reports at least one shortcut after SetShortcutList. For
                                // example, a package with zero shortcuts leaves the button hidden.
                                if (T_Ext2_ShortcutList.edited_shortcutlist.Count > 0) {
                                    ExtShortcuts_Disable.Visibility = Visibility.Visible;
                                } else {
                                    ExtShortcuts_Disable.Visibility = Visibility.Hidden;
                                }
                                // FTAs follow the same rule as shortcuts: the Disable button
                                // depends on the item count of the list control, not on the IAPP
                                // collection directly.
                                T_Ext2_FileTypeAssociationList.SetFtaList(Current_RepackageAppV.iapp.FTAs.Items);
                                if (T_Ext2_FileTypeAssociationList.IaItemList.Count > 0) {
                                    ExtFileTypeAssocations_Disable.Visibility = Visibility.Visible;
                                } else {
                                    ExtFileTypeAssocations_Disable.Visibility = Visibility.Hidden;
                                }
                                // URL protocols are handled the same way: an empty IaUrlList hides
                                // the Disable button.
                                T_Ext2_UrlProtocolList.SetUrlList(Current_RepackageAppV.iapp.URLs.Items);
                                if (T_Ext2_UrlProtocolList.IaUrlList.Count > 0) {
                                    ExtURLProtocols_Disable.Visibility = Visibility.Visible;
                                } else {
                                    ExtURLProtocols_Disable.Visibility = Visibility.Hidden;
                                }
                                // COM entries only populate the list; this group has no Disable
                                // button to toggle.
                                T_Ext2_COMList.SetComsList(Current_RepackageAppV.iapp.COMs.Items);

                                // The software clients control receives five separate IAPP
                                // collections, one per client kind, each set with its own method.
                                T_Ext2_SoftwareClientsList.SetEmailList(Current_RepackageAppV.iapp.SoftwareClients.Items_Email);
                                T_Ext2_SoftwareClientsList.SetBrowserList(Current_RepackageAppV.iapp.SoftwareClients.Items_Browser);
                                T_Ext2_SoftwareClientsList.SetMediaPlayerList(Current_RepackageAppV.iapp.SoftwareClients.Items_MediaPlayer);
                                T_Ext2_SoftwareClientsList.SetInstantMessagingList(Current_RepackageAppV.iapp.SoftwareClients.Items_InstantMessaging);
                                T_Ext2_SoftwareClientsList.SetJavaVirtualMachineList(Current_RepackageAppV.iapp.SoftwareClients.Items_JavaVirtualMachine);

                                // Application capabilities, AppPaths, services, environment
                                // variables, SxS assemblies and ActiveX are only displayed here.
                                // None of them has a visibility rule that depends on the count.
                                T_Ext2_ApplicationCapabilitiesList.SetACList(Current_RepackageAppV.iapp.ApplicationCapabilities.Items);

                                T_Ext2_AppPathList.SetAppPathList(Current_RepackageAppV.iapp.AppPaths.Items);

                                // The font Disable button depends on the list control's Items
                                // count after SetFontList. ExtFonts_Plus_Click calls SetFontList
                                // again after adding fonts, but that does not update this button.
                                T_Ext2_FontList.SetFontList(Current_RepackageAppV.iapp.Fonts.Items);
                                if (T_Ext2_FontList.Items.Count > 0) {
                                    ExtFonts_Disable.Visibility = Visibility.Visible;
                                } else {
                                    ExtFonts_Disable.Visibility = Visibility.Hidden;
                                }

                                // Virtual services go into their own list control.
                                T_Ext2_ServiceList.SetVServiceList(Current_RepackageAppV.iapp.VServices.Items);

                                // Environment variables come in two separate collections. The
                                // include list and the delete list feed two separate controls.
                                T_Ext2_EnvironmentVariablesIncludeList.SetEnvList(Current_RepackageAppV.iapp.EnvironmentVariables.IncludeItems);
                                T_Ext2_EnvironmentVariablesDeleteList.SetEnvList(Current_RepackageAppV.iapp.EnvironmentVariables.DeleteItems);

                                // Side-by-side assemblies go into their own list control.
                                T_Ext2_SxSAssemblies.SetSxSList(Current_RepackageAppV.iapp.SxSAssemblies.Items);

                                // The shell extension Disable button is shown only when the
                                // control holds at least one item after SetShellExtensions.
                                T_Ext2_ShellExtensions.SetShellExtensions(Current_RepackageAppV.iapp.ShellExtensions.Items);
                                if (T_Ext2_ShellExtensions.Items.Count > 0) {
                                    ExtShellExtensions_Disable.Visibility = Visibility.Visible;
                                } else {
                                    ExtShellExtensions_Disable.Visibility = Visibility.Hidden;
                                }

                                // ActiveX controls go into their own list control.
                                T_Ext2_ActiveXsList.SetActiveXList(Current_RepackageAppV.iapp.ActiveXs.Items);

                                // Each browser plugin subcategory header shows its item count. For
                                // example, two BHOs give the header "SubCategory: Browser Helper
                                // Objects, Count=2".
                                T_Exp2_BrowserPlugins_ContextMenus.Header = "SubCategory: Context Menus, Count=" + Current_RepackageAppV.iapp.BrowserPlugins.Items_BrowserContextMenu.Count;
                                T_Exp2_BrowserPlugins_Extensions.Header = "SubCategory: Browser Extensions, Count=" + Current_RepackageAppV.iapp.BrowserPlugins.Items_BrowserExtension.Count;
                                T_Exp2_BrowserPlugins_BHOs.Header = "SubCategory: Browser Helper Objects, Count=" + Current_RepackageAppV.iapp.BrowserPlugins.Items_BrowserHelper.Count;
                                T_Exp2_BrowserPlugins_ExplorerBars.Header = "SubCategory: Explorer Bars, Count=" + Current_RepackageAppV.iapp.BrowserPlugins.Items_ExplorerBar.Count;
                                T_Exp2_BrowserPlugins_ToolBands.Header = "SubCategory: Tool Bands, Count=" + Current_RepackageAppV.iapp.BrowserPlugins.Items_ToolBand.Count;

                                // After the headers are set, each subcategory list control is
                                // filled from the matching IAPP collection.
                                T_Ext2_BrowserPlugins_ContextMenus.SetContextMenuList(Current_RepackageAppV.iapp.BrowserPlugins.Items_BrowserContextMenu);
                                T_Ext2_BrowserPlugins_Extensions.SetExtensionsList(Current_RepackageAppV.iapp.BrowserPlugins.Items_BrowserExtension);
                                T_Ext2_BrowserPlugins_BHOs.SetBhoList(Current_RepackageAppV.iapp.BrowserPlugins.Items_BrowserHelper);
                                T_Ext2_BrowserPlugins_ExplorerBars.SetExplorerBarList(Current_RepackageAppV.iapp.BrowserPlugins.Items_ExplorerBar);
                                T_Ext2_BrowserPlugins_ToolBands.SetToolBandList(Current_RepackageAppV.iapp.BrowserPlugins.Items_ToolBand);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A helper to this MainWindow: ShortcutAUMexFromShow_ButtonSpinner :: what what button content is displayed from the enabled state of appusermodelexcludefromshow, being True or False.
        /// </summary>
        private void ShortcutAUMexFromShow_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // The cast chain expects the spinner's DataContext to be a ListViewItem whose own
            // DataContext is the CT_Shortcut, and the spinner's Content to be a TextBlock. Any
            // other template shape throws InvalidCastException here.
            ButtonSpinner spinner = (ButtonSpinner)sender;
            ListViewItem item = (ListViewItem)spinner.DataContext;
            AppVManifestClasses.CT_Shortcut scut = (AppVManifestClasses.CT_Shortcut)item.DataContext;
            TextBlock textblock = (TextBlock)spinner.Content;

            // The shortcut supplies the display text. The brush below tells "Not Specified" apart
            // from an explicit True or False value.
            string displayText = scut.AppUserModelExcludeFromShowInNewInstallAsText;

            textblock.Text = displayText;
            // The two spinner brushes are how the user can tell a value that was set apart from
            // one that was left unspecified.
            if (!scut.AppUserModelExcludeFromShowInNewInstallSpecified) {
                textblock.Foreground = SpinnerBrushNotSpecified;
            } else {
                textblock.Foreground = SpinnerBrushSpecified;
            }
        }

        /// <summary>
        /// When a ButtonSpinner is spun, this method sets the Text of the contained TextBlock, for that specific item in the ListBox.
        /// </summary>
        /// <remarks>
        /// Boolean up/down
        /// </remarks>
        private void ShortcutAUMexFromShow_ButtonSpinner_Spin(object sender, Xceed.Wpf.Toolkit.SpinEventArgs e) {
            // Finds the shortcut and its TextBlock the same way as the DataContextChanged handler,
            // so the same template shape is required.
            ButtonSpinner spinner = (ButtonSpinner)sender;
            ListViewItem item = (ListViewItem)spinner.DataContext;
            AppVManifestClasses.CT_Shortcut scut = (AppVManifestClasses.CT_Shortcut)item.DataContext;
            TextBlock textblock = (TextBlock)spinner.Content;

            // A three-state cycle. Increase goes Not Specified → True → False → Not Specified.
            // Decrease runs the other way: Not Specified → False → True → Not Specified. The new
            // state is written only through the text property; the Specified flag and the boolean
            // value are read back afterwards.
            if (e.Direction == Xceed.Wpf.Toolkit.SpinDirection.Increase) {     // INCREASE

                // passing from Not Specified to True
                if (!scut.AppUserModelExcludeFromShowInNewInstallSpecified) {
                    scut.AppUserModelExcludeFromShowInNewInstallAsText = "True";
                } else if (scut.AppUserModelExcludeFromShowInNewInstall == true) {
                    // passing from True to False
                    scut.AppUserModelExcludeFromShowInNewInstallAsText = "False";
                } else {
                    // passing from False to Not Specified
                    scut.AppUserModelExcludeFromShowInNewInstallAsText = "Not Specified";
                }

            } else if (e.Direction == Xceed.Wpf.Toolkit.SpinDirection.Decrease) {       // DECREASE

                // passing from Not Specified to False
                if (!scut.AppUserModelExcludeFromShowInNewInstallSpecified) {
                    scut.AppUserModelExcludeFromShowInNewInstallAsText = "False";
                } else if (scut.AppUserModelExcludeFromShowInNewInstall == true) {
                    // passing from True to Not Specified
                    scut.AppUserModelExcludeFromShowInNewInstallAsText = "Not Specified";
                } else {
                    // passing from False to True
                    scut.AppUserModelExcludeFromShowInNewInstallAsText = "True";
                }

            }

            // The TextBlock and brush are refreshed from the shortcut after the change. The
            // visible text therefore always reflects what the shortcut now holds, not what was
            // requested.
            textblock.Text = scut.AppUserModelExcludeFromShowInNewInstallAsText;
            if (!scut.AppUserModelExcludeFromShowInNewInstallSpecified) {
                textblock.Foreground = SpinnerBrushNotSpecified;
            } else {
                textblock.Foreground = SpinnerBrushSpecified;
            }
        }

        /// <summary>
        /// A helper to this MainWindow: ShortcutShowCommand_ButtonSpinner :: What what button content is displayed from the value of showcommand.
        /// </summary>
        private void ShortcutShowCommand_ButtonSpinner_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // Same lookup as the exclude-from-show handler: a ListViewItem as DataContext, a
            // CT_Shortcut behind it, and a TextBlock as Content.
            ButtonSpinner buttonSpinner = (ButtonSpinner)sender;
            ListViewItem item = (ListViewItem)buttonSpinner.DataContext;
            AppVManifestClasses.CT_Shortcut scut = (AppVManifestClasses.CT_Shortcut)item.DataContext;
            TextBlock textblock = (TextBlock)buttonSpinner.Content;

            // The text comes from ShowCommandAsText. The brush shows whether ShowCommandSpecified
            // is set.
            string displayText = scut.ShowCommandAsText;

            textblock.Text = displayText;
            if (!scut.ShowCommandSpecified) {
                textblock.Foreground = SpinnerBrushNotSpecified;
            } else {
                textblock.Foreground = SpinnerBrushSpecified;
            }
        }

        /// <summary>
        /// When a ButtonSpinner is spun, this method sets the Text of the contained TextBlock, for that specific item in the ListBox.
        /// </summary>
        /// <remarks>
        /// 3-way up/down
        /// </remarks>
        private void ShortcutShowCommand_ButtonSpinner_Spin(object sender, Xceed.Wpf.Toolkit.SpinEventArgs e) {
            // Cycles ShowCommand through three numeric values plus an unspecified state. Returning
            // to unspecified also resets the number to 0.
            ButtonSpinner buttonSpinner = (ButtonSpinner)sender;
            ListViewItem item = (ListViewItem)buttonSpinner.DataContext;
            AppVManifestClasses.CT_Shortcut scut = (AppVManifestClasses.CT_Shortcut)item.DataContext;
            TextBlock textblock = (TextBlock)buttonSpinner.Content;

            // Decrease goes unspecified → 1 → 3 → 7 → unspecified. For example, a shortcut at 3
            // moves to 7, and one more Decrease clears ShowCommandSpecified.
            if (e.Direction == Xceed.Wpf.Toolkit.SpinDirection.Decrease) {     // DECREASE
                if (!scut.ShowCommandSpecified) {
                    scut.ShowCommand = 1;
                    scut.ShowCommandSpecified = true;
                } else {
                    // A specified value other than 1, 3 or 7 matches no case and is left
                    // unchanged.
                    switch (scut.ShowCommand) {
                        case 1:
                            scut.ShowCommand = 3;
                            break;
                        case 3:
                            scut.ShowCommand = 7;
                            break;
                        case 7:
                            scut.ShowCommand = 0;
                            scut.ShowCommandSpecified = false;
                            break;
                    }
                }
            } else {        // INCREASE
                // Increase is the exact reverse: unspecified → 7 → 3 → 1 → unspecified.
                if (!scut.ShowCommandSpecified) {
                    scut.ShowCommand = 7;
                    scut.ShowCommandSpecified = true;
                } else {
                    // As with Decrease, a specified value outside 1, 3 and 7 is left unchanged.
                    switch (scut.ShowCommand) {
                        case 3:
                            scut.ShowCommand = 1;
                            break;
                        case 7:
                            scut.ShowCommand = 3;
                            break;
                        case 1:
                            scut.ShowCommand = 0;
                            scut.ShowCommandSpecified = false;
                            break;
                    }
                }
            }

            // Display text and brush are re-read from the shortcut after the change, as in the
            // other spin handler.
            textblock.Text = scut.ShowCommandAsText;
            if (!scut.ShowCommandSpecified) {
                textblock.Foreground = SpinnerBrushNotSpecified;
            } else {
                textblock.Foreground = SpinnerBrushSpecified;
            }
        }
        /// <summary>
        /// Adds an empty shortcut row that the user fills in. The new item has no paths,
        /// ShowCommand 1 marked as specified, and UI editing switched off.
        /// </summary>
        public void ExtShortcuts_Plus_Click(object sender, RoutedEventArgs e) {
            IAPP_Shortcut scut_new = new IAPP_Shortcut(new CT_Shortcut() { UIEditing_IsEnabled = false, File = "", Target = "", Arguments = "", WorkingDirectory = "", ShowCommandSpecified = true, ShowCommand = 1 });
            T_Ext2_ShortcutList.AddShortcutToList(scut_new);
            // The selected index comes from the IAPP shortcut count. It points at the new row when
            // AddShortcutToList appends to that same collection in the same order as the list
            // view.
            T_Ext2_ShortcutList.T_ShortcutList.SelectedIndex = Current_RepackageAppV.iapp.Shortcuts.Items.Count - 1;
            T_Ext2_ShortcutList.T_ShortcutList.ScrollIntoView(T_Ext2_ShortcutList.T_ShortcutList.SelectedItem);
        }
        /// <summary>
        /// Removes shortcuts from the package through AutoFix_RemoveShortcuts, then hides the
        /// clicked button so the removal is not offered twice.
        /// </summary>
        public void ExtShortcuts_Disable_Click(object sender, RoutedEventArgs e) {
            Current_RepackageAppV.AutoFix_RemoveShortcuts();
            ((Button)sender).Visibility = Visibility.Hidden;
        }
        public void ExtFileTypeAssociations_Plus_Click(object sender, RoutedEventArgs e) {
        }
        /// <summary>
        /// Removes FTAs through AutoFix_RemoveFTAs with a true flag. It also hides the shell
        /// extension Disable button, not just the clicked one.
        /// </summary>
        public void ExtFileTypeAssociations_Disable_Click(object sender, RoutedEventArgs e) {
            Current_RepackageAppV.AutoFix_RemoveFTAs(true);
            ((Button)sender).Visibility = Visibility.Hidden;
            ExtShellExtensions_Disable.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Removes URL protocol handlers from the package, then hides the clicked button.
        /// </summary>
        public void ExtURLProtocols_Disable_Click(object sender, RoutedEventArgs e) {
            Current_RepackageAppV.AutoFix_RemoveURLs();
            ((Button)sender).Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Adds a blank AppPath. As with shortcuts, the new row is selected by the IAPP AppPaths
        /// count minus one and then scrolled into view.
        /// </summary>
        public void ExtAppPaths_Plus_Click(object sender, RoutedEventArgs e) {
            IAPP_AppPath appPath_new = new IAPP_AppPath(new CT_AppPath() { });
            T_Ext2_AppPathList.AddAppPathToList(appPath_new);
            T_Ext2_AppPathList.T_AppPaths.SelectedIndex = Current_RepackageAppV.iapp.AppPaths.Items.Count - 1;
            T_Ext2_AppPathList.T_AppPaths.ScrollIntoView(T_Ext2_AppPathList.T_AppPaths.SelectedItem);
        }
        /// <summary>
        /// Removes fonts through AutoFix_RemoveFonts and hides the clicked button.
        /// </summary>
        public void ExtFonts_Disable_Click(object sender, RoutedEventArgs e) {
            Current_RepackageAppV.AutoFix_RemoveFonts();
            ((Button)sender).Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// For each chosen font file, the handler copies it into the package staging folder under
        /// Root\VFS\Windows\Fonts and registers it as an ingredient. It then adds it to the
        /// file-system metadata, the in-memory manifest's AppVFonts extension and the IAPP font
        /// collection. Nothing happens when no package is loaded or the dialog is cancelled.
        /// </summary>
        public void ExtFonts_Plus_Click(object sender, RoutedEventArgs e) {
            // Prompt to select font file(s), and then add the file(s) as new vfonts.
            if (Current_RepackageAppV != null) {
                // OpenFileDialog here is the Microsoft.Win32 one, so ShowDialog returns a nullable
                // bool. Only an explicit true continues.
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = "Select the Font file(s) to add to the package.";
                // The filter offers common font extensions first. "All Files" lets any file be
                // added as a font.
                ofd.Filter = "Common Font Files|*.fnt;*.ttf;*.otf;*.fon|All Files|*.*";
                ofd.Multiselect = true;

                // A file is processed only if it still exists when the loop reaches it. Missing
                // selections are skipped silently.
                if (ofd.ShowDialog() == true) {
                    foreach (string fs in ofd.FileNames) {
                        FileInfo fi = new FileInfo(fs);
                        // sourceRel is the path relative to the staging root. For Arial.ttf it is
                        // "Root\VFS\Windows\Fonts\Arial.ttf", and both the copy target and the
                        // ingredient are built from it.
                        if (fi.Exists) {
                            // Create the new Font in the MemoryManifests -> Package -> Extensions, and the Ingredient:
                            string sourceRel = "Root\\VFS\\Windows\\Fonts\\" + fi.Name;

                            // The Fonts folder is created if needed before copying, so the first
                            // font added to a package does not fail on a missing directory.
                            StaticClass.FindOrCreateDirectory(Current_RepackageAppV.ingredients.BaseLocalTempFolder + "\\Root\\VFS\\Windows\\Fonts");
                            // FileInfo.CopyTo without an overwrite flag throws IOException if the
                            // target exists. Adding a font whose file name is already staged
                            // therefore stops the loop at that file.
                            fi.CopyTo(Current_RepackageAppV.ingredients.BaseLocalTempFolder + "\\" + sourceRel);

                            // The ingredient gets both the full staged path and the relative name.
                            // Adding it to IngredientList makes the file part of the package
                            // content.
                            Ingredient newingredient = new Ingredient(Current_RepackageAppV.ingredients.BaseLocalTempFolder + "\\" + sourceRel, sourceRel);
                            Current_RepackageAppV.ingredients.IngredientList.Add(newingredient);

                            // Update the Filesystemmetadata.xml file:
                            string shortPath = StaticClass.GetShortPath(newingredient.SourceName);
                            // The metadata entry uses SourceName from its first "Root" onward,
                            // paired with the final segment of the path from
                            // StaticClass.GetShortPath. For example, if SourceName is
                            // "...\Root\VFS\Windows\Fonts\Arial.ttf", the long part is
                            // "Root\VFS\Windows\Fonts\Arial.ttf". If "Root" were absent, IndexOf
                            // would return -1 and Substring would throw.
                            int startrind = newingredient.SourceName.IndexOf("Root");
                            int lastip = shortPath.LastIndexOf("\\") + 1;
                            Current_RepackageAppV.filesystemmetadata.AddFileToFileSystemMetaData(newingredient.SourceName.Substring(startrind), shortPath.Substring(lastip));

                            // The manifest entry records the font under the Windows folder token
                            // with the file's name. DelayLoad is left unspecified.
                            CT_Font fitem = new CT_Font();
                            fitem.Path = "[{Windows]}\\Fonts\\" + fi.Name;     // has to be [{Windows]} and not [{Windows}]... The enduser does not know this. 
                            fitem.DelayLoadSpecified = false;
                            fitem.UIEditing_IsEnabled = true;       // default this to True when added in the User Interface (not from Manifest initially).

                            // add new Font, to MemoryManifest:
                            bool wasAddedCorrectly = false;
                            // The loop does not stop at the first match, so every AppVFonts
                            // extension in the list receives fitem. wasAddedCorrectly only records
                            // that at least one was found.
                            foreach (CT_Extension ext in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList) {
                                if (ext.Category == ST_ExtensionCategory.AppVFonts) {
                                    wasAddedCorrectly = true;
                                    CT_Fonts vfs = ext.Item as CT_Fonts;
                                    // Manifest font lists are arrays, so adding one means building
                                    // a new array one element longer. The existing fonts are
                                    // copied in order, the new font goes in the last slot, and the
                                    // new array replaces the old one.
                                    CT_Font[] altlist = new CT_Font[vfs.Font.Length + 1];
                                    for (int i = 0; i < vfs.Font.Length; i++) {
                                        altlist[i] = vfs.Font[i];
                                    }
                                    altlist[altlist.Length - 1] = fitem;    // add the new item at the end.
                                    vfs.Font = altlist;
                                }
                            }
                            // When the manifest has no AppVFonts extension yet, a new extension is
                            // created with this font as its only entry. Later fonts in the same
                            // selection then take the array-growing path above.
                            if (!wasAddedCorrectly) {
                                // Add the new Category:
                                CT_Extension new_font_item = new CT_Extension();
                                new_font_item.Category = ST_ExtensionCategory.AppVFonts;
                                new_font_item.Item = new CT_Fonts() { Font = new CT_Font[] { fitem } };
                                Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList.Add(new_font_item);
                            }

                            // add the new Font to the IAPP, quickly, no need to mess with the above (memmanifest) code, at all !
                            Current_RepackageAppV.iapp.Fonts.Add(fitem);
                        }
                    }
                    // Refreshes the virtual files tab so the newly staged ingredients appear
                    // there.
                    Display_Tab_VFiles();       // refresh so new ingredients display where waiting

                    // Rebinds the font list control so the new IAPP fonts appear.
                    T_Ext2_FontList.SetFontList(Current_RepackageAppV.iapp.Fonts.Items);
                }
            }
        }
        /// <summary>
        /// Decides a flag for AutoFix_RemoveShellExs from the package's COM configuration, then
        /// removes shell extensions and hides the clicked button.
        /// </summary>
        public void ExtShellExtensions_Disable_Click(object sender, RoutedEventArgs e) {
            // Starts true and becomes false only when every condition holds: the extensions
            // configuration and its COM section exist, IntegratedCOMAttributes exist, Mode is
            // specified as Integrated, and InProcessEnabled is specified and true. Any missing
            // level leaves it true.
            bool uvagentmodeIsFalse = true;
            if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration != null) {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM != null) {
                    if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes != null) {
                        if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.ModeSpecified) {
                            if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode == ST_ComIntegrationState.Integrated) {
                                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabledSpecified) {
                                    if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabled == true) {
                                        uvagentmodeIsFalse = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Current_RepackageAppV.AutoFix_RemoveShellExs(uvagentmodeIsFalse);
            ((Button)sender).Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Copies edits from the tab back into the package. Right now it only delegates to the
        /// shortcuts step.
        /// </summary>
        public void CopyFromUI_Tab_Extensions() {
            CopyFromUI_Tab_Extensions_Shortcuts();
        }
        private void CopyFromUI_Tab_Extensions_Shortcuts() {
        }

        #region Infos

        /// <summary>
        /// Each Info handler loads an embedded XAML flow document from the assembly resources under
        /// rtf/ and passes it to Ext_Info with a one-line caption. The resource path must match an
        /// embedded file, or loading fails.
        /// </summary>
        private void ExtShortcuts_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtShortcuts.xaml");
            Ext_Info(icontent, "Regarding virtual shortcuts.");
        }
        /// <summary>
        /// Info for file type associations, from rtf/About_ExtFileTypeAssociations.xaml.
        /// </summary>
        private void ExtFileTypeAssociations_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtFileTypeAssociations.xaml");
            Ext_Info(icontent, "Regarding virtual FTAs.");
        }
        /// <summary>
        /// Info for URL protocol handlers.
        /// </summary>
        private void ExtURLProtocols_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtURLProtocols.xaml");
            Ext_Info(icontent, "Regarding virtual URL Protocol Handlers.");
        }
        /// <summary>
        /// Info for software clients.
        /// </summary>
        private void ExtSoftwareClients_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtSoftwareClients.xaml");
            Ext_Info(icontent, "Regarding virtual Software Clients.");
        }
        /// <summary>
        /// Info for application capabilities.
        /// </summary>
        private void ExtApplicationCapabilities_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtApplicationCapabilities.xaml");
            Ext_Info(icontent, "Regarding virtual application capabilities registration.");
        }
        /// <summary>
        /// Info for AppPaths.
        /// </summary>
        private void ExtAppPaths_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtAppPaths.xaml");
            Ext_Info(icontent, "Regarding virtual AppPaths.");
        }
        /// <summary>
        /// The COM info document lives at rtf/About_ExtCOMs.xaml. The handler name uses the
        /// singular "COM", so both names need to be kept in step with the XAML binding.
        /// </summary>
        private void ExtCOM_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtCOMs.xaml");
            Ext_Info(icontent, "Regarding virtual COM.");
        }
        /// <summary>
        /// Info for fonts.
        /// </summary>
        private void ExtFonts_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtFonts.xaml");
            Ext_Info(icontent, "Regarding virtual fonts.");
        }
        /// <summary>
        /// Info for services.
        /// </summary>
        private void ExtServices_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtServices.xaml");
            Ext_Info(icontent, "Regarding virtual services.");
        }
        /// <summary>
        /// Info for environment variables. It covers both the include list and the delete list
        /// shown on the tab.
        /// </summary>
        private void ExtEnvironmentVariables_Info_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.Documents.FlowDocument icontent = FD_FromEmbedded(assname, "rtf/About_ExtEnvironmentVariables.xaml");
            Ext_Info(icontent, "Regarding virtual environment variables.");
        }
        #endregion

        #endregion
        #endregion


    }

}
