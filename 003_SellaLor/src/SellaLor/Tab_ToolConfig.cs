/*
 * Puts the info icon on the tool-configuration help button and opens that topic's help document in
 * a modal About window.
 */
using System.Windows;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit;

namespace SellaLor
{
    public partial class MainWindow
    {
        public void OneTimeInitialization_Tab_ToolConfig()
        {
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = ImageSourceInfo24;
            ToolConfig_Info.Content = img;
        }
        // see generic tab control management code

        // see Tab_Improvements.cs
        /////////////////////////////////////////////////////////////////////////////// ABOUT OPEN
        private void ToolConfig_Info_Click(object sender, RoutedEventArgs e)
        {
            // The help box is read-only and styled like the other tabs' help windows. ShowDialog
            // blocks until it closes.
            System.Windows.Controls.RichTextBox UCReadMeTextBox = new System.Windows.Controls.RichTextBox();
            UCReadMeTextBox.FontFamily = ImprovementsFontFamily;
            UCReadMeTextBox.FontSize = ImprovementsFontSize;
            UCReadMeTextBox.Foreground = ImprovementsColor;
            UCReadMeTextBox.AcceptsReturn = false;
            UCReadMeTextBox.AcceptsTab = false;
            UCReadMeTextBox.AllowDrop = false;
            UCReadMeTextBox.IsReadOnly = true;
            System.Windows.Documents.FlowDocument about_docs = FD_FromEmbedded(assname, "rtf/About_ToolConfig.xaml");
            UCReadMeTextBox.Document = about_docs;

            AboutIssueType win = new AboutIssueType("SellaLor: About SellaLor", "Regarding configuring SellaLor.", UCReadMeTextBox);
            win.ShowDialog();
        }
    }
}
