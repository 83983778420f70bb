using System.Windows;
using System.Windows.Controls;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        // An entry of the Objects list (LBX_NotExcluded): its text stays editable.
        private ListBoxItem CreateObjLbi(string name)
        {
            TextBox textbox = new TextBox();
            textbox.Text = name;

            ListBoxItem lbi = new ListBoxItem();
            lbi.Content = textbox;
            return lbi;
        }
    }
}
