/*
 * Shows a package's files as a folder tree and turns the Add, Remove and Rename buttons into edits
 * of the package. CreateDisplay builds the tree from the ingredient list plus the empty-folder
 * entries of the file system metadata. AddNode creates each missing parent on the way and caches
 * every item in _Nodes, and NodePath maps an item back to its package path. Each edit goes through
 * the RepackageAppv, FileSystemMetaData or Ingredients objects and then calls Redisplay, which
 * rebuilds the whole tree from the package's current objects and reselects the affected path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using RepackageAppV;

namespace SellaLor
{
    /// <summary>
    /// The virtual files editor of the VFiles tab: the package's folders and files (its ingredients and the empty folders of
    /// FilesystemMetadata.xml), with the file edits of the library: add a file, remove an item, rename (long and 8.3 short name).
    /// </summary>
    public partial class UCF : UserControl
    {
        private RepackageAppv _Package;
        private FileSystemMetaData _FileSystemMetaData;
        private Ingredients _Ingredients;

        // the tree items by upper-case package path
        private Dictionary<string, TreeViewItem> _Nodes = new Dictionary<string, TreeViewItem>();

        /// <summary>
        /// Only the package is kept here; the tree stays empty until CreateDisplay is called.
        /// </summary>
        public UCF(RepackageAppv package)
        {
            InitializeComponent();

            _Package = package;
        }

        public void CreateDisplay(FileSystemMetaData filesystemmetadata, Ingredients ingredients)
        {
            _FileSystemMetaData = filesystemmetadata;
            _Ingredients = ingredients;
            T_FileTree.Items.Clear();
            _Nodes.Clear();
            T_Details.Text = "";
            // With no ingredients the tree stays empty, though the metadata reference set above is
            // kept for the short-name lookups.
            if (ingredients == null)
                return;

            // the files in folders; those at the top (AppxManifest.xml, Registry.dat, ...) are the package's own
            foreach (Ingredient ing in ingredients.IngredientList.OrderBy(i => i.PackageName, StringComparer.OrdinalIgnoreCase))
            {
                // Entries without a backslash sit at the package root and are skipped, so every
                // file item's path has a parent folder; Button_AddFile_Click relies on that.
                if (ing.PackageName.Contains("\\"))
                    AddNode(ing.PackageName, ing);
            }
            // and the empty folders
            if (filesystemmetadata != null)
            {
                foreach (FileSystemMetaData_Empty empty in filesystemmetadata.Contents.Empty_List)
                {
                    foreach (FileSystemMetaData_Entry4Empty entry in empty.ChildEntries)
                    {
                        // Entries without a long name are skipped; one empty-folder element can
                        // list several child entries, and each becomes an item with its path
                        // string as Tag.
                        if (entry.LongName != null)
                            AddNode(entry.LongName, null);
                    }
                }
            }
        }

        // a file's item has its Ingredient as Tag, a folder's item its package path
        private TreeViewItem AddNode(string packagepath, Ingredient ing)
        {
            TreeViewItem tvi;
            // Lookup and store both use ToUpper, so paths that differ only in case share one item,
            // and the header keeps the casing of whichever path arrived first.
            if (_Nodes.TryGetValue(packagepath.ToUpper(), out tvi))
                return tvi;
            int sep = packagepath.LastIndexOf('\\');
            tvi = new TreeViewItem();
            tvi.Header = packagepath.Substring(sep + 1);
            if (ing != null)
                tvi.Tag = ing;
            else
                tvi.Tag = packagepath;
            // Example: "Root\VFS\a.dll" gets the header "a.dll" and is hung under
            // AddNode("Root\VFS"), which in turn puts "Root" at the top of the tree if it is not
            // there yet.
            if (sep < 0)
                T_FileTree.Items.Add(tvi);
            else
                AddNode(packagepath.Substring(0, sep), null).Items.Add(tvi);
            // The item is stored once its parent chain exists, so a later call for this path or
            // one below it finds it instead of creating a second item.
            _Nodes[packagepath.ToUpper()] = tvi;
            return tvi;
        }

        private string NodePath(TreeViewItem tvi)
        {
            Ingredient ing = tvi.Tag as Ingredient;
            if (ing != null)
                return ing.PackageName;
            // Folder items store their path as Tag, so both kinds yield the full package path used
            // for lookups and edits.
            return tvi.Tag as string;
        }

        // rebuild after an edit and show the given item again
        private void Redisplay(string packagepath)
        {
            // The rebuild reads _Package's current filesystemmetadata and ingredients rather than
            // the fields, so it follows whatever objects the package holds after the edit;
            // expansion state of the old tree is lost except along the given path.
            CreateDisplay(_Package.filesystemmetadata, _Package.ingredients);
            TreeViewItem tvi;
            if (_Nodes.TryGetValue(packagepath.ToUpper(), out tvi))
            {
                // Every ancestor is expanded so the selected item is visible; if the path no
                // longer exists, as after a removal, nothing is selected.
                for (TreeViewItem p = tvi.Parent as TreeViewItem; p != null; p = p.Parent as TreeViewItem)
                    p.IsExpanded = true;
                tvi.IsSelected = true;
            }
        }

        private void T_FileTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem tvi = T_FileTree.SelectedItem as TreeViewItem;
            if (tvi == null)
            {
                T_Details.Text = "";
                return;
            }
            try
            {
                string path = NodePath(tvi);
                // If FindShortnameFor returns null, string concatenation shows an empty short
                // name; the size is added only for file items.
                string details = path + "    Short name: " + _FileSystemMetaData.FindShortnameFor(path);
                Ingredient ing = tvi.Tag as Ingredient;
                if (ing != null)
                    details += "    Size: " + ing.UncompressedSize + " bytes";
                T_Details.Text = details;
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failed lookup leaves the previous details text in
                // place.
                MainWindow.DumpToEventlog(3, "UCF T_FileTree_SelectedItemChanged: " + ex.Message, 3);
            }
        }

        /////////////////////////////////////////////////////////////////////////////// EDITS
        // add files into the selected folder (or the folder of the selected file)
        private void Button_AddFile_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = T_FileTree.SelectedItem as TreeViewItem;
            if (tvi == null)
                return;
            string folder = NodePath(tvi);
            // A selected file stands for its parent folder; file items always have a backslash in
            // their path, since root-level files are never shown, so the cut stays in range.
            if (tvi.Tag is Ingredient)
                folder = folder.Substring(0, folder.LastIndexOf('\\'));

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Select the file(s) to add to the package folder " + folder;
            ofd.Multiselect = true;
            if (ofd.ShowDialog() == true)
            {
                try
                {
                    // The folder is made to exist in the local temp copy of the package before
                    // AddAFileToPackage2 adds each chosen file under its own file name.
                    string localfolder = _Ingredients.BaseLocalTempFolder + "\\" + folder;
                    StaticClass.FindOrCreateDirectory(localfolder);
                    foreach (string file in ofd.FileNames)
                    {
                        _Package.AddAFileToPackage2(file, folder, Path.GetFileName(file));
                    }
                }
                catch (Exception ex)
                {
                    MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCF Add File: " + ex.Message, (int)MainWindow.TMEventIDs.GeneralError);
                }
                // Redisplay runs even after an error, so files added before a failure still show.
                Redisplay(folder);
            }
        }

        // remove the selected file, or the selected folder with everything in it
        private void Button_Remove_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = T_FileTree.SelectedItem as TreeViewItem;
            if (tvi == null)
                return;
            string path = NodePath(tvi);
            if (!path.Contains("\\"))   // the top folders stay
                return;
            try
            {
                List<string> kept = new List<string>();
                // Matches the item itself or anything below it; the "\\" suffix keeps "Root\App"
                // from matching "Root\Application". ToList materialises the matches, so the loop
                // walks its own list rather than IngredientList.
                List<Ingredient> toremove = _Ingredients.IngredientList.Where(i => i.PackageName.Equals(path, StringComparison.OrdinalIgnoreCase) ||
                    i.PackageName.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase)).ToList();
                foreach (Ingredient ing in toremove)
                {
                    // A false result keeps that file and reports it; the others are removed one by
                    // one, so some files can go while others stay.
                    if (!_Package.EditorAction_RemoveItem(ing.PackageName))
                        kept.Add(ing.PackageName);
                }
                // The folder's own metadata entries go only when a folder was selected and every
                // file under it was removed; an empty folder with no ingredients also takes this
                // path.
                if (kept.Count == 0 && !(tvi.Tag is Ingredient))
                {
                    _Package.EditorAction_RemoveItem(path);   // the folder's own entries in FilesystemMetadata.xml
                }
                if (kept.Count > 0)
                {
                    MessageBox.Show("These files are the target of an application and were not removed:\n" + string.Join("\n", kept), "SellaLor: Remove");
                }
            }
            catch (Exception ex)
            {
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCF Remove: " + ex.Message, (int)MainWindow.TMEventIDs.GeneralError);
            }
            // The path contains a backslash (checked above), so its parent path can be cut off and
            // reselected.
            Redisplay(path.Substring(0, path.LastIndexOf('\\')));
        }

        // rename the selected file or folder: its long name and its 8.3 short name
        private void Button_Rename_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = T_FileTree.SelectedItem as TreeViewItem;
            if (tvi == null)
                return;
            string path = NodePath(tvi);
            int sep = path.LastIndexOf('\\');
            if (sep < 0)   // the top folders stay
                return;
            try
            {
                string shortname = _FileSystemMetaData.FindShortnameFor(path);
                // A missing short name is offered in the dialog as an empty string.
                if (shortname == null)
                    shortname = "";
                RenamePopup dialog = new RenamePopup("Rename " + path + ": the long name and the 8.3 short name.", path.Substring(sep + 1), true, shortname,
                    _Ingredients.GetListOfSiblings(path, true));
                dialog.Owner = Window.GetWindow(this);
                dialog.ShowDialog();
                // Nothing changes unless the dialog reports a change with a non-empty long name.
                if (dialog.DidRequestChange && dialog.GetLongName.Length > 0)
                {
                    string newpath = path.Substring(0, sep) + "\\" + dialog.GetLongName;
                    // The metadata is renamed first, then every ingredient at or below the old
                    // path. Example: renaming "Root\VFS\Old" to "Root\VFS\New" turns
                    // "Root\VFS\Old\x.dll" into "Root\VFS\New" + "\x.dll".
                    _FileSystemMetaData.RenameEntriesInFileSystemMetaData(path, newpath, dialog.GetShortName);
                    foreach (Ingredient ing in _Ingredients.IngredientList)
                    {
                        if (ing.PackageName.Equals(path, StringComparison.OrdinalIgnoreCase))
                            ing.PackageName = newpath;
                        else if (ing.PackageName.StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase))
                            ing.PackageName = newpath + ing.PackageName.Substring(path.Length);
                    }
                    // The short name is set after the ingredient paths change, so it is looked up
                    // by the new path.
                    _Ingredients.SetShortNameByPackageName(newpath, dialog.GetShortName);
                    Redisplay(newpath);
                }
            }
            catch (Exception ex)
            {
                // Unlike Add and Remove, the tree is redisplayed only on success; after an error
                // it keeps its previous contents.
                MainWindow.DumpToEventlog(MainWindow.AppEventLog_Errors, "UCF Rename: " + ex.Message, (int)MainWindow.TMEventIDs.GeneralError);
            }
        }
    }
}
