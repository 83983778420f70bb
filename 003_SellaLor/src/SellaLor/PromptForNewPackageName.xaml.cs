using System.Windows;
using System.Windows.Controls;

namespace SellaLor
{
    public partial class NewPackageName : Window
    {
        public string newName;

        public bool finalActionIsOK = false;

        // requires users of the class to know this class has this property and must check when this dialog closes
        // this is necessary because changing the return value here causes the main window's did change because the children window's closing is propagated to the parent

        public NewPackageName(string existingName)
        {

            InitializeComponent();

            ExistingName_TextBox.Text = existingName;

            // Seeding newName with the existing name means a cancelled dialog still reports the
            // old name.
            newName = NewName_TextBox.Text = existingName;

        }

        // ok was clicked
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            newName = NewName_TextBox.Text;

            // Empty text is not accepted as OK, even though newName now holds the empty string.
            // Callers must check finalActionIsOK rather than newName.
            if (newName.Length > 0) { finalActionIsOK = true; } else { finalActionIsOK = false; }

            // pass the changes back to the calling parent
            Close();
        }

        // cancel was clicked
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            finalActionIsOK = false;

            // pass the changes back to the calling parent
            Close();
        }

    }
}
