/*
 * Edits the settings tab of the main window and writes its state into the in-memory App-V manifest
 * held by Current_RepackageAppV. CopyFromUI_Tab_Settings is the one path from controls to
 * manifest: it reads the VFS checkbox, the COM radio buttons and checkboxes, the
 * object-integration list box and the target-OS lists, and creates any missing manifest containers
 * on the way. The other handlers only change control state that this method reads later: radio
 * exclusivity, list-box items, and the paired Avail/Sel labels whose Visibility records which
 * operating systems are selected. The helpers find, add or remove the AppVObjects extension in the
 * manifest's extension list.
 */
using AppVManifestClasses;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using Microsoft.Win32;
using System.Windows.Media;
namespace SellaLor {
    public partial class MainWindow : Window {
        #region Menu & Toolbars
        #region Settings 
        /// <summary>
        /// Copies the settings on this tab into MemoryManifest in one pass; it never reads the
        /// manifest back into the controls, so the controls must already show the wanted state.
        /// Sub-objects are created only when absent, so values already stored in them that this tab
        /// does not drive are kept.
        /// </summary>
        public void CopyFromUI_Tab_Settings() {
            // IsChecked is a nullable bool, so comparing it with true maps both unchecked and
            // indeterminate to false. The Specified companion on the next line is set on every
            // call, whatever that value is.
            Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteMode = CBX_AllowVFS.IsChecked == true;
            Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.AppV12_FullVFSWriteModeSpecified = true;

            // Check if element exists before continuing.
            if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration == null) {
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration = new ExtensionsConfiguration();
            }
            // ExtensionsConfiguration and its COM child are built top-down, so the Mode writes
            // below never meet a null parent, whether or not the loaded manifest had these
            // elements.
            if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM == null) {
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM = new CT_ExtConf_COM();
            }

            Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.ModeSpecified = true;
            // The radio buttons are read in the order None, then Isolated, with a fall-through to
            // Integrated, so if no radio button is checked the mode is written as Integrated.
            if (RB_ComNone.IsChecked == true) {
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = ST_ComIntegrationState.Off;
            }
            else if (RB_ComIsolated.IsChecked == true) {
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = ST_ComIntegrationState.Isolated;
            }
            else {
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode = ST_ComIntegrationState.Integrated;

                // Integrated COM attributes are created and written only in the Integrated branch;
                // for Off or Isolated, any IntegratedCOMAttributes already in the manifest are
                // left as they were.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes == null) {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes = new CT_ExtConf_COMIntegratedCOMAttributes();
                }
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabledSpecified = true;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.InProcessEnabled = CB_COMInProc.IsChecked == true;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabledSpecified = true;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabled = CB_COMOutOfProc.IsChecked == true;
            }

            Current_RepackageAppV.appxmanifest.MemoryManifest.Properties.AppV_InProcExt = CB_InProcExt.IsChecked == true;

            // The AppVObjects extension is looked up once. When integration is on and none exists,
            // a new one is appended and filled. When integration is off, the first one found is
            // removed.
            CT_Objects objectsExt = FindObjectsInManifest();

            if (CB_ObjIntegration.IsChecked == true) {
                if (objectsExt==null) {
                    objectsExt = AddNewObjectsToManifest();
                }
                objectsExt.UIEditing_IsEnabled = true;
                if (objectsExt.NotIsolate == null) {
                    objectsExt.NotIsolate = new CT_NotIsolate();
                }
                // The Object array is rebuilt from scratch on each call, so the manifest mirrors
                // the list box exactly and in display order; for example, items "*" and "App1"
                // give a two-element array with Name "*" then "App1".
                objectsExt.NotIsolate.Object = new CT_ObjectsObject[LBX_NotExcluded.Items.Count];
                int count = 0;
                foreach (var obj in LBX_NotExcluded.Items) {
                    // Each list item is cast to ListBoxItem and its Content to TextBox. The name
                    // stored is the TextBox text, so edits made inside the list reach the
                    // manifest.
                    var text = (((System.Windows.Controls.ListBoxItem)obj).Content as System.Windows.Controls.TextBox).Text;
                    var newObj = new CT_ObjectsObject();
                    newObj.Name = text;
                    objectsExt.NotIsolate.Object[count++] = newObj;
                }
            }
            else {
                // Unchecking object integration drops the whole AppVObjects extension instead of
                // emptying its list, so the list box contents are not written at all in that case.
                RemoveObjectsFromManifest();
            }


            // Prerequisites and TargetOSes are created even when Any is selected, so after this
            // method the manifest carries a TargetOSes element; a null TargetOS array stands for
            // the Any choice.
            if (Current_RepackageAppV.appxmanifest.MemoryManifest.Prerequisites==null) {
                Current_RepackageAppV.appxmanifest.MemoryManifest.Prerequisites = new Added_CT_Prerequisites();
            }
            if (Current_RepackageAppV.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes==null) {
                 Current_RepackageAppV.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes = new TargetOSes();
            }
            // Selection state lives in control visibility: a visible T_Sel_ label means that entry
            // is in the selected list. A visible Any overrides every other label, and the select
            // handler hides Any whenever a specific OS is chosen.
            if (T_Sel_Any.Visibility==Visibility.Visible) {
                Current_RepackageAppV.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes.TargetOS = null;
            } else {
                // Strings are appended in a fixed order, clients by version and then servers,
                // whatever order the user picked them in; for example, picking Server 2012 R2 x64
                // and then Windows 10 x64 yields WindowsClient_10.0_x64 followed by
                // WindowsServer_6.3_x64.
                List<string> ListMem = new List<string>();
                if (T_Sel_Win7_32.Visibility==Visibility.Visible) {
                    ListMem.Add("WindowsClient_6.1_x86");
                }
                if (T_Sel_Win7_64.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsClient_6.1_x64");
                }

                if (T_Sel_Win80_32.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsClient_6.2_x86");
                }
                if (T_Sel_Win80_64.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsClient_6.2_x64");
                }

                if (T_Sel_Win81_32.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsClient_6.3_x86");
                }
                if (T_Sel_Win81_64.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsClient_6.3_x64");
                }


                if (T_Sel_Win100_32.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsClient_10.0_x86");
                }
                if (T_Sel_Win100_64.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsClient_10.0_x64");
                }

                if (T_Sel_Svr2008R2_64.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsServer_6.1_x64");
                }
                if (T_Sel_Svr2012_64.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsServer_6.2_x64");
                }
                if (T_Sel_Svr2012R2_64.Visibility == Visibility.Visible) {
                    ListMem.Add("WindowsServer_6.3_x64");
                }
                // The list is copied into a new array of exactly its size. If Any is hidden and no
                // Sel label is visible, the array has length zero; the deselect handler keeps the
                // lists out of that state by selecting Any again when the last entry is removed.
                Current_RepackageAppV.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes.TargetOS = new string[ListMem.Count];
                int count = 0;
                foreach (var item in ListMem) {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes.TargetOS[count++] = item;
                }
            }
        }
        /// <summary>
        /// Returns the Item of the first extension whose Category is AppVObjects. It returns null
        /// when there is no such extension or when that Item is not a CT_Objects. The empty catch
        /// turns any exception during the walk, such as a null Extensions or ExtensionList, into a
        /// null result, which callers treat as absent.
        /// </summary>
        private CT_Objects FindObjectsInManifest() {
            try {
                foreach (var ext in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList) {
                    if (ext.Category == ST_ExtensionCategory.AppVObjects) {
                        var ooi = ext.Item as CT_Objects;
                        return ooi;
                    }
                }
            } catch { }
            return null;
        }
        /// <summary>
        /// Removes only the first AppVObjects extension. The break right after Remove stops the
        /// foreach before it moves on over the changed list, and the empty catch makes a missing
        /// extension list a no-op.
        /// </summary>
        void RemoveObjectsFromManifest() {
            try {
                foreach (var ext in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList) {
                    if (ext.Category == ST_ExtensionCategory.AppVObjects) {
                        Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList.Remove(ext);
                        break;
                    }
                }
            } catch { }
        }
        /// <summary>
        /// Wraps a new empty CT_Objects in a CT_Extension tagged AppVObjects, appends it to
        /// ExtensionList and returns the inner object for the caller to fill; later calls to
        /// FindObjectsInManifest then find it. Unlike the find and remove helpers it has no catch,
        /// so ExtensionList must already exist.
        /// </summary>
        private CT_Objects AddNewObjectsToManifest() {
           var newEXT =  new CT_Extension();
            newEXT.Category = ST_ExtensionCategory.AppVObjects;
            var newOOI = new CT_Objects();
            newEXT.Item = newOOI;
            Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList.Add(newEXT);
            return newOOI;
        }

        /// <summary>
        /// The three COM radio handlers keep the choice exclusive by clearing the other two
        /// buttons. None and Isolated hide the publishing label and both checkboxes, because
        /// CopyFromUI_Tab_Settings reads those checkboxes only in its Integrated branch.
        /// </summary>
        private void RB_ComNone_Checked(object sender, RoutedEventArgs e) {
            RB_ComIntegrated.IsChecked = false;
            RB_ComIsolated.IsChecked = false;
            this.Lab_COMPublishing.Visibility = this.CB_COMInProc.Visibility = this.CB_COMOutOfProc.Visibility = Visibility.Hidden;
        }

        private void RB_ComNone_Unchecked(object sender, RoutedEventArgs e) {
        }

        private void RB_ComIsolated_Checked(object sender, RoutedEventArgs e) {
            RB_ComNone.IsChecked = false;
            RB_ComIntegrated.IsChecked = false;
            this.Lab_COMPublishing.Visibility = this.CB_COMInProc.Visibility = this.CB_COMOutOfProc.Visibility = Visibility.Hidden;
        }

        private void RB_ComIsolated_Unchecked(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// Integrated both re-enables and shows the two COM publishing checkboxes. Both steps are
        /// needed because RB_ComIntegrated_Unchecked disables them, while the other buttons only
        /// hide them.
        /// </summary>
        private void RB_ComIntegrated_Checked(object sender, RoutedEventArgs e) {
            RB_ComNone.IsChecked = false;
            RB_ComIsolated.IsChecked = false;
            this.CB_COMInProc.IsEnabled = this.CB_COMOutOfProc.IsEnabled = true;
            this.Lab_COMPublishing.Visibility = this.CB_COMInProc.Visibility = this.CB_COMOutOfProc.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Only disables the checkboxes; the radio button that becomes checked hides them. The
        /// checkboxes keep their checked values for when Integrated is chosen again.
        /// </summary>
        private void RB_ComIntegrated_Unchecked(object sender, RoutedEventArgs e) {
            this.CB_COMInProc.IsEnabled =this.CB_COMOutOfProc.IsEnabled =false;
        }

        /// <summary>
        /// A selection change only refreshes which menu items apply and does not open the menu; a
        /// right click passes true, so the menu itself is also made visible.
        /// </summary>
        private void LBX_NotExcluded_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            LBX_MenuVis(false);
        }

        private void LBX_NotExcluded_MouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            LBX_MenuVis(true);
        }

        /// <summary>
        /// Sets the visibility of the list-box context menu and its items from the integration
        /// checkbox and the selection. With integration off, everything collapses. With integration
        /// on and an item selected, Insert Before, Add After and Remove are shown; with nothing
        /// selected, only Add After is shown, since the other two need a position. The now flag
        /// controls only whether the menu itself is made visible.
        /// </summary>
        internal void LBX_MenuVis(bool now) {
            if (CB_ObjIntegration.IsChecked == true) {
                if (LBX_NotExcluded.SelectedIndex >= 0) {
                    MI_InsertBefore.Visibility = Visibility.Visible;
                    MI_AddAfter.Visibility = Visibility.Visible;
                    MI_Remove.Visibility = Visibility.Visible;
                    if (now) {
                        LBX_NotExcludedMenu.Visibility = Visibility.Visible;
                    }
                }
                else {
                    MI_InsertBefore.Visibility = Visibility.Collapsed;
                    MI_AddAfter.Visibility = Visibility.Visible;
                    MI_Remove.Visibility = Visibility.Collapsed;
                    if (now) {
                        LBX_NotExcludedMenu.Visibility = Visibility.Visible;
                    }
                }
            }
            else {
                LBX_NotExcludedMenu.Visibility = Visibility.Collapsed;
                MI_InsertBefore.Visibility = Visibility.Collapsed;
                MI_AddAfter.Visibility = Visibility.Collapsed;
                MI_Remove.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Inserts at the selected index, which moves the selected item and those after it down by
        /// one; for example, with item 2 selected the new item becomes index 2 and the old one
        /// index 3. With no selection it inserts at the top.
        /// </summary>
        private void MI_InsertBefore_Click(object sender, RoutedEventArgs e) {
            var index = LBX_NotExcluded.SelectedIndex;
            if (index < 0) {
                index = 0;
            }
            LBX_NotExcluded.Items.Insert(index, CreateObjLbi("InsertedItem"));
            LBX_NotExcluded.InvalidateVisual();


        }

        /// <summary>
        /// With no selection, the insertion point is the last item. If that point is before the
        /// last item, the new entry goes right after it; otherwise it is appended. For example,
        /// with three items, selecting index 0 inserts at 1, while selecting index 2, or nothing,
        /// appends. On an empty list the index stays -1 and the item is appended.
        /// </summary>
        private void MI_AddAfter_Click(object sender, RoutedEventArgs e) {
            var index = LBX_NotExcluded.SelectedIndex;
            if (index < 0 && LBX_NotExcluded.Items.Count > 0) {
                index = LBX_NotExcluded.Items.Count - 1;
            }
            if (index >= 0 && index < LBX_NotExcluded.Items.Count - 1) {
                LBX_NotExcluded.Items.Insert(index + 1, CreateObjLbi("AddedItem"));
            }
            else {
                LBX_NotExcluded.Items.Add(CreateObjLbi("Added Item"));
            }
            LBX_NotExcluded.InvalidateVisual();

        }

        /// <summary>
        /// Removes only the selected item; with no selection nothing changes.
        /// </summary>
        private void MI_Remove_Click(object sender, RoutedEventArgs e) {
            var index = LBX_NotExcluded.SelectedIndex;
            if (index >= 0) {
                LBX_NotExcluded.Items.RemoveAt(index);
                LBX_NotExcluded.InvalidateVisual();
            }
        }

        private void MI_Edit_Click(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// Moves the OS entry at the chosen index of the available list to the selected list by
        /// swapping the visibility of its Avail and Sel labels. It also hides Any, because a
        /// specific OS is now chosen. Entries 0, 2, 4 and 6 are the 32-bit clients and do nothing
        /// when the package is 64-bit. Index 11 does the reverse: it selects Any and returns the
        /// specific entries to the available list. An empty selection gives -1 and falls to
        /// default.
        /// </summary>
        private void T_ButtonOSSelectClick(object sender, RoutedEventArgs e) {
            switch (LB_ListAvailableOS.SelectedIndex) {
                case 0:
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win7_32.Visibility = Visibility.Hidden;
                        T_Sel_Win7_32.Visibility = Visibility.Visible;
                        T_Avail_Any.Visibility = Visibility.Visible;
                        T_Sel_Any.Visibility = Visibility.Hidden;
                    }
                    break;
                case 1:
                    T_Avail_Win7_64.Visibility = Visibility.Hidden;
                    T_Sel_Win7_64.Visibility = Visibility.Visible;
                    T_Avail_Any.Visibility = Visibility.Visible;
                    T_Sel_Any.Visibility = Visibility.Hidden;
                    break;
                case 2:
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win80_32.Visibility = Visibility.Hidden;
                        T_Sel_Win80_32.Visibility = Visibility.Visible;
                        T_Avail_Any.Visibility = Visibility.Visible;
                        T_Sel_Any.Visibility = Visibility.Hidden;
                    }
                    break;
                case 3:
                    T_Avail_Win80_64.Visibility = Visibility.Hidden;
                    T_Sel_Win80_64.Visibility = Visibility.Visible;
                    T_Avail_Any.Visibility = Visibility.Visible;
                    T_Sel_Any.Visibility = Visibility.Hidden;
                    break;
                case 4:
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win81_32.Visibility = Visibility.Hidden;
                        T_Sel_Win81_32.Visibility = Visibility.Visible;
                        T_Avail_Any.Visibility = Visibility.Visible;
                        T_Sel_Any.Visibility = Visibility.Hidden;
                    }
                    break;
                case 5:
                    T_Avail_Win81_64.Visibility = Visibility.Hidden;
                    T_Sel_Win81_64.Visibility = Visibility.Visible;
                    T_Avail_Any.Visibility = Visibility.Visible;
                    T_Sel_Any.Visibility = Visibility.Hidden;
                    break;
                case 6:
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win100_32.Visibility = Visibility.Hidden;
                        T_Sel_Win100_32.Visibility = Visibility.Visible;
                        T_Avail_Any.Visibility = Visibility.Visible;
                        T_Sel_Any.Visibility = Visibility.Hidden;
                    }
                    break;
                case 7:
                    T_Avail_Win100_64.Visibility = Visibility.Hidden;
                    T_Sel_Win100_64.Visibility = Visibility.Visible;
                    T_Avail_Any.Visibility = Visibility.Visible;
                    T_Sel_Any.Visibility = Visibility.Hidden;
                    break;
                case 8:
                    T_Avail_Svr2008R2_64.Visibility = Visibility.Hidden;
                    T_Sel_Svr2008R2_64.Visibility = Visibility.Visible;
                    T_Avail_Any.Visibility = Visibility.Visible;
                    T_Sel_Any.Visibility = Visibility.Hidden;
                    break;
                case 9:
                    T_Avail_Svr2012_64.Visibility = Visibility.Hidden;
                    T_Sel_Svr2012_64.Visibility = Visibility.Visible;
                    T_Avail_Any.Visibility = Visibility.Visible;
                    T_Sel_Any.Visibility = Visibility.Hidden;
                    break;
                case 10:
                    T_Avail_Svr2012R2_64.Visibility = Visibility.Hidden;
                    T_Sel_Svr2012R2_64.Visibility = Visibility.Visible;
                    T_Avail_Any.Visibility = Visibility.Visible;
                    T_Sel_Any.Visibility = Visibility.Hidden;
                    break;
                case 11:
                    T_Avail_Any.Visibility = Visibility.Hidden;
                    T_Sel_Any.Visibility = Visibility.Visible;

                    T_Avail_Win7_64.Visibility = Visibility.Visible;
                    T_Sel_Win7_64.Visibility = Visibility.Hidden;
                    T_Avail_Win80_64.Visibility = Visibility.Visible;
                    T_Sel_Win80_64.Visibility = Visibility.Hidden;
                    T_Avail_Win81_64.Visibility = Visibility.Visible;
                    T_Sel_Win81_64.Visibility = Visibility.Hidden;
                    T_Avail_Win100_64.Visibility = Visibility.Visible;
                    T_Sel_Win100_64.Visibility = Visibility.Hidden;
                    T_Avail_Svr2008R2_64.Visibility = Visibility.Visible;
                    T_Sel_Svr2008R2_64.Visibility = Visibility.Hidden;
                    T_Avail_Svr2012_64.Visibility = Visibility.Visible;
                    T_Sel_Svr2012_64.Visibility = Visibility.Hidden;
                    T_Avail_Svr2012R2_64.Visibility = Visibility.Visible;
                    T_Sel_Svr2012R2_64.Visibility = Visibility.Hidden;
                    // 32-bit entries are made available again only for packages that are not
                    // 64-bit, so a 64-bit package never offers them.
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win7_32.Visibility = Visibility.Visible;
                        T_Sel_Win7_32.Visibility = Visibility.Hidden;
                        T_Avail_Win80_32.Visibility = Visibility.Visible;
                        T_Sel_Win80_32.Visibility = Visibility.Hidden;
                        T_Avail_Win81_32.Visibility = Visibility.Visible;
                        T_Sel_Win81_32.Visibility = Visibility.Hidden;
                        T_Avail_Win100_32.Visibility = Visibility.Visible;
                        T_Sel_Win100_32.Visibility = Visibility.Hidden;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Indices here are one higher than in the available list, running 1 to 11 over the same OS
        /// order; index 0 matches no case and only reaches the check below. For a 64-bit package
        /// the 32-bit entries are left as they are, matching the select handler, which never
        /// selects them for such a package.
        /// </summary>
        private void T_ButtonOSDeselectClick(object sender, RoutedEventArgs e) {
            switch (LB_ListSelectedOS.SelectedIndex) {
                case 1:
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win7_32.Visibility = Visibility.Visible;
                        T_Sel_Win7_32.Visibility = Visibility.Hidden;
                    }
                    break;
                case 2:
                    T_Avail_Win7_64.Visibility = Visibility.Visible;
                    T_Sel_Win7_64.Visibility = Visibility.Hidden;
                    break;
                case 3:
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win80_32.Visibility = Visibility.Visible;
                        T_Sel_Win80_32.Visibility = Visibility.Hidden;
                    }
                    break;
                case 4:
                    T_Avail_Win80_64.Visibility = Visibility.Visible;
                    T_Sel_Win80_64.Visibility = Visibility.Hidden;
                    break;
                case 5:
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win81_32.Visibility = Visibility.Visible;
                        T_Sel_Win81_32.Visibility = Visibility.Hidden;
                    }
                    break;
                case 6:
                    T_Avail_Win81_64.Visibility = Visibility.Visible;
                    T_Sel_Win81_64.Visibility = Visibility.Hidden;
                    break;
                case 7:
                    if (!Current_RepackageAppV.appxmanifest.Is64BitPackage()) {
                        T_Avail_Win100_32.Visibility = Visibility.Visible;
                        T_Sel_Win100_32.Visibility = Visibility.Hidden;
                    }
                    break;
                case 8:
                    T_Avail_Win100_64.Visibility = Visibility.Visible;
                    T_Sel_Win100_64.Visibility = Visibility.Hidden;
                    break;
                case 9:
                    T_Avail_Svr2008R2_64.Visibility = Visibility.Visible;
                    T_Sel_Svr2008R2_64.Visibility = Visibility.Hidden;
                    break;
                case 10:
                    T_Avail_Svr2012_64.Visibility = Visibility.Visible;
                    T_Sel_Svr2012_64.Visibility = Visibility.Hidden;
                    break;
                case 11:
                    T_Avail_Svr2012R2_64.Visibility = Visibility.Visible;
                    T_Sel_Svr2012R2_64.Visibility = Visibility.Hidden;
                    break;
                default:
                    break;
            }
            // Once no specific OS remains selected, Any is selected again, so the lists never show
            // an empty selection and CopyFromUI_Tab_Settings writes a null TargetOS instead of an
            // empty array.
            if (T_Sel_Win7_32.Visibility == Visibility.Hidden &&
                    T_Sel_Win7_64.Visibility == Visibility.Hidden &&
                    T_Sel_Win80_32.Visibility == Visibility.Hidden &&
                    T_Sel_Win80_64.Visibility == Visibility.Hidden &&
                    T_Sel_Win81_32.Visibility == Visibility.Hidden &&
                    T_Sel_Win81_64.Visibility == Visibility.Hidden &&
                    T_Sel_Win100_32.Visibility == Visibility.Hidden &&
                    T_Sel_Win100_64.Visibility == Visibility.Hidden &&
                    T_Sel_Svr2008R2_64.Visibility == Visibility.Hidden &&
                    T_Sel_Svr2012_64.Visibility == Visibility.Hidden &&
                    T_Sel_Svr2012R2_64.Visibility == Visibility.Hidden
                    ) {
                T_Sel_Any.Visibility = Visibility.Visible;
                T_Avail_Any.Visibility = Visibility.Hidden;

            }
        }

        /// <summary>
        /// Seeds the list with a single "*" entry when it is empty, so enabling integration always
        /// gives at least one object name to write.
        /// </summary>
        private void CB_ObjIntegration_Checked(object sender, RoutedEventArgs e) {
            if (LBX_NotExcluded.Items.Count == 0) {
                LBX_NotExcluded.Items.Add(CreateObjLbi("*"));
            }
            LBX_NotExcluded.IsEnabled = true;
        }

        /// <summary>
        /// Only disables the list, so its items remain for when integration is turned on again.
        /// While this box is unchecked, CopyFromUI_Tab_Settings removes the AppVObjects extension.
        /// </summary>
        private void CB_ObjIntegration_UnChecked(object sender, RoutedEventArgs e) {
            LBX_NotExcluded.IsEnabled = false;
        }
        #region Unadvertise shell Shortcuts 
        /// <summary>
        /// Each OptIn/OptOut pair acts as an exclusive choice: checking one clears its partner. No
        /// handler here checks the partner when one is unchecked, so both can end up cleared.
        /// </summary>
        private void OptIn_ShortNames_Checked(object sender, RoutedEventArgs e) {
            OptOut_ShortNames.IsChecked = false;
        }

        private void OptOut_ShortNames_Checked(object sender, RoutedEventArgs e) {
            OptIn_ShortNames.IsChecked = false;
        }

        private void OptIn_Shortcuts_Checked(object sender, RoutedEventArgs e) {
            OptOut_Shortcuts.IsChecked = false;
        }

        private void OptOut_Shortcuts_Checked(object sender, RoutedEventArgs e) {
            OptIn_Shortcuts.IsChecked = false;
        }

        private void OptIn_ApplicationCapabilities_Checked(object sender, RoutedEventArgs e) {
            OptOut_ApplicationCapabilities.IsChecked = false;
        }

        private void OptOut_ApplicationCapabilities_Checked(object sender, RoutedEventArgs e) {
            OptIn_ApplicationCapabilities.IsChecked = false;
        }

        private void OptIn_AppPaths_Checked(object sender, RoutedEventArgs e) {
            OptOut_AppPaths.IsChecked = false;
        }

        private void OptOut_AppPaths_Checked(object sender, RoutedEventArgs e) {
            OptIn_AppPaths.IsChecked = false;
        }

        private void OptIn_GroupPolicies_Checked(object sender, RoutedEventArgs e) {
            OptOut_GroupPolicies.IsChecked = false;
        }

        private void OptOut_GroupPolicies_Checked(object sender, RoutedEventArgs e) {
            OptIn_GroupPolicies.IsChecked = false;
        }

        private void OptIn_VCRuntimes_Checked(object sender, RoutedEventArgs e) {
            OptOut_VCRuntimes.IsChecked = false;
        }

        private void OptOut_VCRuntimes_Checked(object sender, RoutedEventArgs e) {
            OptIn_VCRuntimes.IsChecked = false;
        }

        private void OptIn_KeysAndFolders_Checked(object sender, RoutedEventArgs e) {
            OptOut_KeysAndFolders.IsChecked = false;
        }

        private void OptOut_KeysAndFolders_Checked(object sender, RoutedEventArgs e) {
            OptIn_KeysAndFolders.IsChecked = false;
        }

        private void OptIn_MissingShex_Checked(object sender, RoutedEventArgs e) {
            OptOut_MissingShex.IsChecked = false;
        }

        private void OptOut_MissingShex_Checked(object sender, RoutedEventArgs e) {
            OptIn_MissingShex.IsChecked = false;
        }

        private void OptIn_DotNetFilesCompile_Checked(object sender, RoutedEventArgs e) {
            OptOut_DotNetFilesCompile.IsChecked = false;
        }

        private void OptOut_DotNetFilesCompile_Checked(object sender, RoutedEventArgs e) {
            OptIn_DotNetFilesCompile.IsChecked = false;
        }

        private void OptIn_DotNetFilesRemove_Checked(object sender, RoutedEventArgs e) {
            OptOut_DotNetFilesRemove.IsChecked = false;
        }

        private void OptOut_DotNetFilesRemove_Checked(object sender, RoutedEventArgs e) {
            OptIn_DotNetFilesRemove.IsChecked = false;
        }

        private void OptIn_DotNetLogs_Checked(object sender, RoutedEventArgs e) {
            OptOut_DotNetLogs.IsChecked = false;
        }

        private void OptOut_DotNetLogs_Checked(object sender, RoutedEventArgs e) {
            OptIn_DotNetLogs.IsChecked = false;
        }

        private void OptIn_InstallerCache_Checked(object sender, RoutedEventArgs e) {
            OptOut_InstallerCache.IsChecked = false;
        }

        private void OptOut_InstallerCache_Checked(object sender, RoutedEventArgs e) {
            OptIn_InstallerCache.IsChecked = false;
        }

        private void OptIn_WmiFlotsam_Checked(object sender, RoutedEventArgs e) {
            OptOut_WmiFlotsam.IsChecked = false;
        }

        private void OptOut_WmiFlotsam_Checked(object sender, RoutedEventArgs e) {
            OptIn_WmiFlotsam.IsChecked = false;
        }

        private void OptIn_RegistryFlotsam_Checked(object sender, RoutedEventArgs e) {
            OptOut_RegistryFlotsam.IsChecked = false;
        }

        private void OptOut_RegistryFlotsam_Checked(object sender, RoutedEventArgs e) {
            OptIn_RegistryFlotsam.IsChecked = false;
        }

        private void OptIn_FileSystemFlotsam_Checked(object sender, RoutedEventArgs e) {
            OptOut_FileSystemFlotsam.IsChecked = false;
        }

        private void OptOut_FileSystemFlotsam_Checked(object sender, RoutedEventArgs e) {
            OptIn_FileSystemFlotsam.IsChecked = false;
        }
        #endregion Unadvertise shell Shortcuts

        /// <summary>
        /// Builds a read-only rich text box that shows the FD_AboutSettings document in the shared
        /// improvements font, size and color, then places it in an AboutIssueType window.
        /// ShowDialog is modal, so this handler returns only after that window closes.
        /// </summary>
        private void Settings_Info_Click(object sender, RoutedEventArgs e) {
            System.Windows.Controls.RichTextBox NoteBox = new System.Windows.Controls.RichTextBox();
            NoteBox.FontFamily = ImprovementsFontFamily;
            NoteBox.FontSize = ImprovementsFontSize;
            NoteBox.Foreground = ImprovementsColor;
            NoteBox.AcceptsReturn = false;
            NoteBox.AcceptsTab = false;
            NoteBox.AllowDrop = false;
            NoteBox.IsReadOnly = true;
            NoteBox.Document = FD_AboutSettings;
            AboutIssueType NoteWin = new AboutIssueType("SellaLor: About SellaLor", "Regarding App-V package's properties & settings.", NoteBox);
            NoteWin.ShowDialog();
        }

        #endregion Settings 
        #endregion Menu & Toolbars
    }
}
