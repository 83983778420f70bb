/*
 * Header control whose bindings read from the object passed in as DataContext; the item type given
 * to the constructor is kept in _ItemType.
 */
using RepackageAppV.IAPP;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor
{
    /// <summary>
    ///     Interaction logic for UserControl_Header.xaml
    /// </summary>
    public partial class UserControl_Header : UserControl
    {
        IAPP_ItemTypes _ItemType;

        public UserControl_Header(IAPP_ItemTypes ItemType, object DataContext)
        {
            InitializeComponent();
            _ItemType = ItemType;
            this.DataContext = DataContext;
        }
    }
}
