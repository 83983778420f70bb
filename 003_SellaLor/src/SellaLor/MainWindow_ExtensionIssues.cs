/*
 * Removes the .NET log files found by analysis from the package lists in one step. The handler
 * redraws the virtual files and .NET log tabs and disables the button only when that step returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SellaLor
{
    public partial class MainWindow : Window
    {

        #region Fix - Dot net files cleanup

        private void But_DotNetFileRemoveAllLogsIssueFix(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            if (But_DotNetFileRemoveAllLogsIssueFixDetail())
            {
                Display_Tab_VFiles();
                but.Content = "Cleaned All";
                but.IsEnabled = false;
                Display_Tab_Improvement_DotNetLogs();
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        private Boolean But_DotNetFileRemoveAllLogsIssueFixDetail()
        {
            Boolean rc = false;
            try
            {
                // Each log that has an ingredient is removed from the ingredient list and the file
                // system metadata and marked FixApplied, so a log already handled is skipped on a
                // later run. No file on disk is deleted here.
                foreach (RepackageAppV.Analyzed_DotNet_Log curDNL in _PackageAnalysis.AnalyzedDotNetLogs.DotNetLogs)
                {
                    // Remove file from package
                    if ((curDNL.ing != null) && (!curDNL.FixApplied))
                    {
                        Current_RepackageAppV.ingredients.IngredientList.Remove(curDNL.ing);
                        Current_RepackageAppV.filesystemmetadata.RemoveFromAllListsEntryFor(curDNL.ing.PackageName, true);
                        curDNL.FixApplied = true;
                    }
                }

                // FixesApplied is set only if the whole loop ran without an exception.
                _PackageAnalysis.AnalyzedDotNetLogs.FixesApplied = true;
                rc = true;
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_DotNetFileRemoveAllLogsIssueFix", _e.Message);
            }
            return rc;
        }

        #endregion
    }
}
