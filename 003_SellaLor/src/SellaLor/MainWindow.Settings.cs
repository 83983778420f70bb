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

        // The CI policy step (see TryPack) uses the tool configuration's levels; they have no control of their own,
        // so the "generate on save" box shows them.
        private void Set_CI_Values_From_ToolConfig(bool fromRegistry)
        {
            CB_DefaultGenerateCiOnSave.ToolTip = "CI policy level " + TC_CIPolicyPrimaryLevel + ", fallback " + TC_CIPolicyFallbackLevel + ", deny/audit: " + TC_CIPolicyDenyAudit;
        }
    }
}
