/*
 * Shows a package's virtual registry as a key tree beside a list of the selected key's values, and
 * turns the buttons into edits. The constructor places only the top key. Deeper levels are built
 * from VRegKey.SubKeys when a key is first expanded, and FillChildren rebuilds a branch after an
 * edit. Headers and value lines are built when shown and are not told about changes, so every key
 * edit ends in RefreshKeyItem on the affected tree item and every value edit ends in ShowValues. A
 * value type keeps the standard registry type in its low byte and App-V marks in the bits above
 * it, which value edits keep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RepackageAppV;

namespace SellaLor
{
    /// <summary>
    /// The virtual registry editor of the VRegistry tab: the key tree of the package's Registry.dat with the values of the selected key.
    /// Every edit goes through the VRegClass.M_* methods, which write into the open hive at once.
    /// </summary>
    public partial class UCR : UserControl
    {
        /// <summary>
        /// The low byte is the registry value type; any bits above it are marks that
        /// RegValueLine.Type shows in hex.
        /// </summary>
        private const uint REG_VALUETYPE_MASK = 0xFF;

        // same order as the value types in the RegItem dialog
        private static readonly string[] RegTypeNames = { "REG_NONE", "REG_SZ", "REG_EXPAND_SZ", "REG_BINARY", "REG_DWORD", "REG_DWORD_BIG_ENDIAN", "REG_LINK",
            "REG_MULTI_SZ", "REG_RESOURCE_LIST", "REG_FULL_RESOURCE_DESCRIPTOR", "REG_RESOURCE_REQUIREMENTS_LIST", "REG_QWORD" };

        private VRegClass _VReg;

        public UCR(VRegClass vreg)
        {
            InitializeComponent();

            _VReg = vreg;
            // A null registry, or one without a top key, leaves the tree empty; ShowValues(null)
            // clears the path and the value list either way.
            if (_VReg != null && _VReg.TopKey != null)
            {
                TreeViewItem top = CreateKeyItem(_VReg.TopKey);
                T_KeyTree.Items.Add(top);
                top.IsExpanded = true;
            }
            ShowValues(null);
        }

        // one line of the value list
        public class RegValueLine
        {
            /// <summary>
            /// Every column is read from Item on demand; the list is rebuilt by ShowValues rather
            /// than updated, so a line raises no change notifications.
            /// </summary>
            public VRegItem Item { get; set; }
            public string Name { get { return Item.Name; } }
            public string Type
            {
                get
                {
                    uint basetype = Item.DataType & REG_VALUETYPE_MASK;
                    // The array index equals the standard registry type number (REG_NONE 0 to
                    // REG_QWORD 11), and a larger base type is shown as its number. Example:
                    // DataType 0x104 gives base 4, "REG_DWORD", and then " (0x104)" because bits
                    // above the low byte are set.
                    string s = basetype < RegTypeNames.Length ? RegTypeNames[basetype] : basetype.ToString();
                    if (Item.DataType > REG_VALUETYPE_MASK)
                        s += " (0x" + Item.DataType.ToString("X") + ")";   // App-V marks: override, delete, merge-delete
                    return s;
                }
            }
            public string Data { get { return DataText(Item); } }
        }

        internal static string DataText(VRegItem item)
        {
            try
            {
                // Only the base type picks the decoder: types 0 to 2 as string, 7 as multi string,
                // 4 as DWORD and 11 as QWORD; all others, such as binary, big-endian DWORD, link
                // and the resource lists, show as binary text.
                switch (item.DataType & REG_VALUETYPE_MASK)
                {
                    case StaticClass.REG_NONE:
                    case StaticClass.REG_SZ:
                    case StaticClass.REG_EXPAND_SZ:
                        return StaticClass.Reg_DataArrayToString(item.Data);
                    case 7:
                        return StaticClass.Reg_DataArrayToMultiString(item.Data);
                    case 4:
                        return StaticClass.Reg_DataArrayToDword(item.Data).ToString();
                    case 11:
                        return StaticClass.Reg_DataArrayToQword(item.Data).ToString();
                    default:
                        return StaticClass.Reg_DataArrayToBinaryAsString(item.Data);
                }
            }
            catch
            {
                // Data that cannot be decoded as its type shows as an empty string instead of
                // throwing out of the Data getter.
                return "";
            }
        }

        /////////////////////////////////////////////////////////////////////////////// KEY TREE
        private TreeViewItem CreateKeyItem(VRegKey key)
        {
            TreeViewItem tvi = new TreeViewItem();
            tvi.Header = KeyHeader(key);
            tvi.Tag = key;
            // A string placeholder gives a key with subkeys an expander without building its
            // children yet.
            if (key.SubKeys.Count > 0)
                tvi.Items.Add("...");   // filled in when first expanded
            return tvi;
        }

        private string KeyHeader(VRegKey key)
        {
            // Delete is checked before Override, so a key flagged with both shows only [Delete].
            if (key.IsDelete)
                return key.KeyName + "  [Delete]";
            if (key.IsOverride)
                return key.KeyName + "  [Override]";
            return key.KeyName;
        }

        private void FillChildren(TreeViewItem tvi)
        {
            VRegKey key = tvi.Tag as VRegKey;
            // The header is rebuilt too, so it shows the key's current Delete/Override state.
            tvi.Header = KeyHeader(key);
            tvi.Items.Clear();
            // Children are sorted by name, ignoring case, and each gets its own placeholder, so
            // one expansion builds only one level.
            foreach (VRegKey sub in key.SubKeys.OrderBy(k => k.KeyName, StringComparer.OrdinalIgnoreCase))
            {
                tvi.Items.Add(CreateKeyItem(sub));
            }
        }

        private void T_KeyTree_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = e.OriginalSource as TreeViewItem;
            // Expanded bubbles up from nested items, so OriginalSource is the item that opened; a
            // first child that is not a TreeViewItem is the placeholder, meaning the children were
            // never built.
            if (tvi != null && tvi.Items.Count > 0 && !(tvi.Items[0] is TreeViewItem))
            {
                FillChildren(tvi);
            }
        }

        /// <summary>
        /// Null when no tree item is selected; SelectedKey then is null too.
        /// </summary>
        private TreeViewItem SelectedKeyItem
        {
            get { return T_KeyTree.SelectedItem as TreeViewItem; }
        }

        private VRegKey SelectedKey
        {
            get
            {
                if (SelectedKeyItem == null)
                    return null;
                return SelectedKeyItem.Tag as VRegKey;
            }
        }

        private void T_KeyTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ShowValues(SelectedKey);
        }

        // refresh a key's branch after an edit below it, and select it
        private void RefreshKeyItem(TreeViewItem tvi)
        {
            // The children are recreated, so any expansion below this key is lost.
            FillChildren(tvi);
            tvi.IsExpanded = true;
            tvi.IsSelected = true;
            ShowValues(tvi.Tag as VRegKey);
        }

        /////////////////////////////////////////////////////////////////////////////// VALUES
        private void ShowValues(VRegKey key)
        {
            T_ValueData.Text = "";
            if (key == null)
            {
                T_KeyPath.Text = "";
                T_ValueList.ItemsSource = null;
                return;
            }
            T_KeyPath.Text = key.FullKeyPath;
            // Each call builds a new list of lines in SubItems order, unsorted; the data box stays
            // empty until a value is selected.
            T_ValueList.ItemsSource = key.SubItems.Select(i => new RegValueLine() { Item = i }).ToList();
        }

        private VRegItem SelectedValue
        {
            get
            {
                RegValueLine line = T_ValueList.SelectedItem as RegValueLine;
                if (line == null)
                    return null;
                return line.Item;
            }
        }

        /// <summary>
        /// The data box shows the same decoded text as the Data column, and
        /// Button_ReplaceInValue_Click works on this text and its selection.
        /// </summary>
        private void T_ValueList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedValue != null)
                T_ValueData.Text = DataText(SelectedValue);
            else
                T_ValueData.Text = "";
        }

        private void T_ValueList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // MouseButtonEventArgs is a RoutedEventArgs, so the edit handler accepts it, and it
            // does nothing when no value is selected.
            Button_EditValue_Click(sender, e);
        }

        /////////////////////////////////////////////////////////////////////////////// KEY EDITS
        private void Button_NewKey_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = SelectedKeyItem;
            VRegKey parent = SelectedKey;
            if (parent == null)
                return;
            try
            {
                // Existing subkey names go to the dialog so it can compare the new name against
                // them.
                List<string> siblings = parent.SubKeys.Select(k => k.KeyName).ToList();
                // below an override key the new key is override too; below a merge key either kind may be made
                RegItem dialog = new RegItem("New Key", true, !parent.IsOverride, parent.IsOverride, siblings);
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
                if (dialog.IsFinalActionIsOK && dialog.GetName.Length > 0)
                {
                    // The new key's full path is the parent's path plus the chosen name;
                    // dialog.GetOverride passes the kind chosen in the dialog.
                    VRegKey newkey = _VReg.M_AddOrReturnKey(parent.FullKeyPath + "\\" + dialog.GetName, dialog.GetOverride, false);
                    // the key's default item carries its Override/Merge mark: write it into the hive too
                    VRegItem mark = newkey.FindSubItem("@");
                    // A key without a "@" item skips this write.
                    if (mark != null)
                        _VReg.M_AddOrUpdateItem(newkey, "@", mark.DataType, mark.Data, mark.DataLen);
                    // tvi is the parent's item; it is refreshed so the new key appears below it.
                    RefreshKeyItem(tvi);
                }
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCR New Key: " + ex.Message, (int)MainWindow.TMEventIDs.RegistryEditing);
            }
        }

        private void Button_RenameKey_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = SelectedKeyItem;
            VRegKey key = SelectedKey;
            // The top key has no ParentKey and cannot be renamed or deleted here; any other key's
            // item was made by FillChildren under its parent's item, so tvi.Parent is a
            // TreeViewItem.
            if (key == null || key.ParentKey == null)
                return;
            try
            {
                List<string> siblings = key.ParentKey.SubKeys.Where(k => k != key).Select(k => k.KeyName).ToList();
                RenamePopup dialog = new RenamePopup("Rename the registry key " + key.FullKeyPath, key.KeyName, false, "", siblings);
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
                // A rename that changes only letter case is ignored, because this name compare
                // ignores case.
                if (dialog.DidRequestChange && dialog.GetLongName.Length > 0 && !dialog.GetLongName.Equals(key.KeyName, StringComparison.OrdinalIgnoreCase))
                {
                    _VReg.M_RenameKey(key, dialog.GetLongName);
                    // The parent's branch is rebuilt and selected, so the renamed key itself is no
                    // longer the selection.
                    RefreshKeyItem(tvi.Parent as TreeViewItem);
                }
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCR Rename Key: " + ex.Message, (int)MainWindow.TMEventIDs.RegistryEditing);
            }
        }

        private void Button_DeleteKey_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = SelectedKeyItem;
            VRegKey key = SelectedKey;
            if (key == null || key.ParentKey == null)
                return;
            try
            {
                // The parent item is refreshed and selected, since the deleted key's item
                // disappears with the rebuild.
                _VReg.M_DeleteKey(key);
                RefreshKeyItem(tvi.Parent as TreeViewItem);
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCR Delete Key: " + ex.Message, (int)MainWindow.TMEventIDs.RegistryEditing);
            }
        }

        /////////////////////////////////////////////////////////////////////////////// VALUE EDITS
        private void Button_NewValue_Click(object sender, RoutedEventArgs e)
        {
            VRegKey key = SelectedKey;
            if (key == null)
                return;
            try
            {
                List<string> siblings = key.SubItems.Select(i => i.Name).ToList();
                // A new value starts as REG_SZ holding the data of an empty string.
                RegItem dialog = new RegItem("New Value", true, StaticClass.REG_SZ, StaticClass.Reg_StringToDataArray(""), siblings, key.KeyName);
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
                if (dialog.IsFinalActionIsOK && dialog.GetName.Length > 0)
                {
                    // The length comes from the dialog's data array, cast to uint for the hive
                    // write.
                    _VReg.M_AddOrUpdateItem(key, dialog.GetName, dialog.GetValueType, dialog.Data, (uint)dialog.Data.Length);
                    ShowValues(key);
                }
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCR New Value: " + ex.Message, (int)MainWindow.TMEventIDs.RegistryEditing);
            }
        }

        private void Button_EditValue_Click(object sender, RoutedEventArgs e)
        {
            VRegItem item = SelectedValue;
            if (item == null)
                return;
            try
            {
                // The edited value's own name is left out of the sibling names, so the dialog does
                // not compare the name against itself.
                List<string> siblings = item.ParentKey.SubItems.Where(i => i != item).Select(i => i.Name).ToList();
                RegItem dialog = new RegItem(item.Name, false, item.DataType & REG_VALUETYPE_MASK, item.Data, siblings, item.Name);
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
                if (dialog.IsFinalActionIsOK && dialog.GetName.Length > 0)
                {
                    VRegKey key = item.ParentKey;
                    // keep the App-V marks that sit above the value type
                    uint newtype = (item.DataType & ~REG_VALUETYPE_MASK) | dialog.GetValueType;
                    // This compare is case-sensitive, so a case-only change also renames; the
                    // rename comes first and returns the item whose Name the update then uses.
                    if (!dialog.GetName.Equals(item.Name))
                        item = _VReg.M_RenameItem(item, dialog.GetName);
                    _VReg.M_AddOrUpdateItem(key, item.Name, newtype, dialog.Data, (uint)dialog.Data.Length);
                    ShowValues(key);
                }
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCR Edit Value: " + ex.Message, (int)MainWindow.TMEventIDs.RegistryEditing);
            }
        }

        private void Button_RenameValue_Click(object sender, RoutedEventArgs e)
        {
            VRegItem item = SelectedValue;
            if (item == null)
                return;
            try
            {
                List<string> siblings = item.ParentKey.SubItems.Where(i => i != item).Select(i => i.Name).ToList();
                RenamePopup dialog = new RenamePopup("Rename the registry value " + item.FullValueName, item.Name, false, "", siblings);
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
                // Unlike Edit Value, a case-only rename is ignored here, because this compare
                // ignores case.
                if (dialog.DidRequestChange && dialog.GetLongName.Length > 0 && !dialog.GetLongName.Equals(item.Name, StringComparison.OrdinalIgnoreCase))
                {
                    VRegKey key = item.ParentKey;
                    _VReg.M_RenameItem(item, dialog.GetLongName);
                    ShowValues(key);
                }
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCR Rename Value: " + ex.Message, (int)MainWindow.TMEventIDs.RegistryEditing);
            }
        }

        // replace the text selected in the value data box (or the whole string) inside a string value
        private void Button_ReplaceInValue_Click(object sender, RoutedEventArgs e)
        {
            VRegItem item = SelectedValue;
            if (item == null)
                return;
            uint basetype = item.DataType & REG_VALUETYPE_MASK;
            // Only string types can have text replaced; other types return without a message.
            if (basetype != 1 && basetype != 2 && basetype != 7)   // string, expand string, multi string
                return;
            try
            {
                string fullline = DataText(item);
                int start = 0;
                string original = fullline;
                // Without a selection the whole string is replaced, starting at position 0.
                if (T_ValueData.SelectionLength > 0)
                {
                    start = T_ValueData.SelectionStart;
                    original = T_ValueData.SelectedText;
                }
                ReplaceSubValue dialog = new ReplaceSubValue("Replace text inside the registry value " + item.FullValueName, original, fullline, original, fullline, new List<char>());
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
                if (dialog.IsFinalActionIsOK)
                {
                    // The dialog's text is spliced over the original range: with start 3 and an
                    // original of length 3, characters 0 to 2 and from 6 onward of fullline are
                    // kept around it.
                    string newline = fullline.Substring(0, start) + dialog.GetReplacementFullLine + fullline.Substring(start + original.Length);
                    // A multi string is converted back with its own encoder; the full DataType,
                    // marks included, is written unchanged.
                    byte[] data = basetype == 7 ? StaticClass.Reg_MultiStringToDataArray(newline) : StaticClass.Reg_StringToDataArray(newline);
                    VRegKey key = item.ParentKey;
                    _VReg.M_AddOrUpdateItem(key, item.Name, item.DataType, data, (uint)data.Length);
                    ShowValues(key);
                }
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCR Replace Text: " + ex.Message, (int)MainWindow.TMEventIDs.RegistryEditing);
            }
        }

        private void Button_DeleteValue_Click(object sender, RoutedEventArgs e)
        {
            VRegItem item = SelectedValue;
            if (item == null)
                return;
            try
            {
                // The key is taken before the delete so the list can be refreshed from it
                // afterwards.
                VRegKey key = item.ParentKey;
                _VReg.M_DeleteItem(item);
                ShowValues(key);
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCR Delete Value: " + ex.Message, (int)MainWindow.TMEventIDs.RegistryEditing);
            }
        }
    }
}
