/*
 * Displays a list of file type associations, switching between a "none" message and the list
 * depending on whether the supplied list has items. SetFtaList stores, binds and toggles the list.
 * Two resize handlers make the list follow the grid's width and the column follow the list's
 * width.
 */
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor
{
  /// <summary>
  /// Interaction logic for UserControl_FTAs.xaml
  /// </summary>
  public partial class UserControl_FTAs : UserControl
  {

    private List<IAPP_FTA> _IaItemList;

    public List<IAPP_FTA> IaItemList
    {
      get { return _IaItemList; }
    }

    public UserControl_FTAs()
    {
      InitializeComponent();
      // Until SetFtaList is called with items, only the empty-state message shows.
      T_NoFileTypeAssociations.Visibility = Visibility.Visible;
      T_FileTypeAssociationList.Visibility = Visibility.Collapsed;
    }

    public void SetFtaList(List<IAPP_FTA> iaftalist)
    {
      _IaItemList = iaftalist;
      // The list is bound before the empty check, so passing null or an empty list also clears the
      // items shown.
      T_FileTypeAssociationList.ItemsSource = _IaItemList;
      if (_IaItemList == null || _IaItemList.Count == 0)
      {
        T_NoFileTypeAssociations.Visibility = Visibility.Visible;
        T_FileTypeAssociationList.Visibility = Visibility.Collapsed;
        return;
      }
      T_NoFileTypeAssociations.Visibility = Visibility.Collapsed;
      T_FileTypeAssociationList.Visibility = Visibility.Visible;
    }

    private void MyGrid_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      T_FileTypeAssociationList.Width = e.NewSize.Width;
    }

    private void T_FileTypeAssociationList_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      try
      {
        // The column is 27 narrower than the list, so a 300-wide list gives a 273-wide column; any
        // exception is logged rather than thrown.
        T_FileTypeAssociationList_Column.Width = e.NewSize.Width - 27;
      }
      catch (Exception ex)
      {
        MainWindow.DumpToEventlog(3, "T_FileTypeAssociationList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
      }
    }
  }
}
