/*
 * Shows the open package's virtual file system by placing a UCF control, filled from the package's
 * file-system metadata and ingredients, into VFilesHolder. The help document is loaded once during
 * one-time initialization and reused for every help-button click.
 */
using System.Windows;
using System.Windows.Controls;
using SellaLor;
using System.Drawing;
using System.Xml.Serialization;
using static System.Collections.Specialized.BitVector32;

namespace SellaLor
{
    public partial class MainWindow
    {
        // see generic tab control management code

        // see Tab_Improvements.cs
        /////////////////////////////////////////////////////////////////////////////// CLEAROUT and DISPLAY
        public void OneTimeInitialization_Tab_VFiles()
        {
            // The document is loaded once here and kept in FD_AboutVFiles. It is null if the
            // embedded XAML failed to load.
            FD_AboutVFiles = FD_FromEmbedded(assname, "rtf/About_VFiles.xaml");

            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = ImageSourceInfo24;
            VFiles_Info.Content = img;
        }
        public void Clearout_PackageUI_Tab_VFiles()
        {
            // Dropping the previous control before adding a new one keeps the holder to a single
            // view.
            VFilesHolder.Children.Clear();
        }

        public void Display_Tab_VFiles()
        {
            Clearout_PackageUI_Tab_VFiles();

            // The control receives the whole package, then CreateDisplay draws it from
            // filesystemmetadata and ingredients. A package must be open when this runs.
            UCF VF_UC = new UCF(Current_RepackageAppV);
            Grid.SetRow(VF_UC, 0);
            VF_UC.CreateDisplay(Current_RepackageAppV.filesystemmetadata, Current_RepackageAppV.ingredients);
            VFilesHolder.Children.Add(VF_UC);
        }

        public void CopyFromUI_Tab_VFiles()
        {
        }


        /////////////////////////////////////////////////////////////////////////////// INFO
        private void VFiles_Info_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.RichTextBox UCReadMeTextBox = new System.Windows.Controls.RichTextBox();
            UCReadMeTextBox.FontFamily = ImprovementsFontFamily;
            UCReadMeTextBox.FontSize = ImprovementsFontSize;
            UCReadMeTextBox.Foreground = ImprovementsColor;
            UCReadMeTextBox.AcceptsReturn = false;
            UCReadMeTextBox.AcceptsTab = false;
            UCReadMeTextBox.AllowDrop = false;
            UCReadMeTextBox.IsReadOnly = true;
            // Reuses the document loaded at initialization instead of loading it again for each
            // click.
            UCReadMeTextBox.Document = FD_AboutVFiles;

            AboutIssueType win = new AboutIssueType("SellaLor: About SellaLor", "Regarding virtual file system.", UCReadMeTextBox);
            // The help window is modal and blocks the main window until it is closed.
            win.ShowDialog();
        }
    }

}
