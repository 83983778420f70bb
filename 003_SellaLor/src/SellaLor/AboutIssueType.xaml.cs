using System.Windows;
using System.Windows.Controls;

namespace SellaLor
{
    // The help window of the Info/About buttons: shows the help document that the caller has put into the RichTextBox.
    public partial class AboutIssueType : Window
    {
        public AboutIssueType(string title, string line1, RichTextBox document)
        {

            InitializeComponent();

            Title = title;
            TopNotice.Text = line1;
            document.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            // The caller's RichTextBox becomes a child of DocumentHolder. WPF throws if that box
            // already has a parent panel, so callers must pass one that is not placed anywhere
            // else.
            DocumentHolder.Children.Add(document);
            _document = document;
        }

        private RichTextBox _document;

        // the callers keep their help documents (FD_About*) and show them again: hand the document back on close
        protected override void OnClosed(System.EventArgs e)
        {
            _document.Document = new System.Windows.Documents.FlowDocument();
            base.OnClosed(e);
        }

        // close was clicked
        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
