/*
 * Shows the ProgIds passed to the constructor in a list whose single column follows the list's
 * width.
 */
using AppVManifestClasses;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor
{
  /// <summary>
  /// Interaction logic for UserControl_ProgIds.xaml
  /// </summary>
  public partial class UserControl_ProgIds : UserControl
  {
    public UserControl_ProgIds(List<CT_FtaProgId> ftaprogidlist)
    {
      InitializeComponent();
      T_FileTypeAssociationProgIdList.ItemsSource = ftaprogidlist;
    }

    private void T_FtaProgIdList_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      try
      {
        // The column is kept 2 narrower than the list, so 200 gives 198; failures are logged to
        // the event log, not thrown.
        T_FtaProgIdList_Column.Width = e.NewSize.Width - 2;
      }
      catch (Exception ex)
      {
        MainWindow.DumpToEventlog(3, "T_FtaProgIdList_SizeChanged: " + ex.Message, (int)MainWindow.TMEventIDs.UI_Resizing);
      }
    }
  }
}
