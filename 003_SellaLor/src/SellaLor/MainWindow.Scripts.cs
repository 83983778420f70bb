/*
 * Shows the user and machine scripts of the in-memory manifest on the Scripts tab, and copies them
 * back through CopyFromUI_Tab_Scripts. Each display method clears its rows first. It then fills
 * only the script slots the manifest has, passing each slot's own controls and values to
 * DisplayFromScript. Slots with no script keep whatever the clear step left.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using AppVManifestClasses;
using Xceed.Wpf.Toolkit;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        public void CopyFromUI_Tab_Scripts()
        {
            CopyFromUI_UserScripts();
            CopyFromUI_MachineScripts();
        }

        public void DisplayFromUserScripts()
        {
            // Clearing comes before the null check, so it happens even when the manifest has no
            // user scripts.
            ClearUserScripts();

            UserScripts scripts = Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts;
            // Without a UserScripts element there is nothing more to show.
            if (scripts == null)
                return;

            if (scripts.PublishPackage != null)
                DisplayFromScript(T_User_Publish, T_User_Publish_Path, T_User_Publish_Arguments, T_User_Publish_Wait, T_User_Publish_Rollback, T_User_Publish_TimeoutUpDown,
                    scripts.PublishPackage.Path, scripts.PublishPackage.Arguments, scripts.PublishPackage.Wait);

            if (scripts.UnpublishPackage != null)
                DisplayFromScript(T_User_Unpublish, T_User_Unpublish_Path, T_User_Unpublish_Arguments, T_User_Unpublish_Wait, T_User_Unpublish_Rollback, T_User_Unpublish_TimeoutUpDown,
                    scripts.UnpublishPackage.Path, scripts.UnpublishPackage.Arguments, scripts.UnpublishPackage.Wait);

            if (scripts.StartVirtualEnvironment != null)
            {
                DisplayFromScript(T_User_StartVE, T_User_StartVE_Path, T_User_StartVE_Arguments, T_User_StartVE_Wait, T_User_StartVE_Rollback, T_User_StartVE_TimeoutUpDown,
                    scripts.StartVirtualEnvironment.Path, scripts.StartVirtualEnvironment.Arguments, scripts.StartVirtualEnvironment.Wait);
                // Among the user scripts, only the start-virtual-environment and start-process
                // rows have a run-in-VE control; it is set after the shared fields.
                T_User_StartVE_RunInVe.IsChecked = scripts.StartVirtualEnvironment.RunInVirtualEnvironment;
            }

            if (scripts.TerminateVirtualEnvironment != null)
                DisplayFromScript(T_User_TermVE, T_User_TermVE_Path, T_User_TermVE_Arguments, T_User_TermVE_Wait, T_User_TermVE_Rollback, T_User_TermVE_TimeoutUpDown,
                    scripts.TerminateVirtualEnvironment.Path, scripts.TerminateVirtualEnvironment.Arguments, scripts.TerminateVirtualEnvironment.Wait);

            if (scripts.StartProcess != null)
            {
                DisplayFromScript(T_User_StartApp, T_User_StartApp_Path, T_User_StartApp_Arguments, T_User_StartApp_Wait, T_User_StartApp_Rollback, T_User_StartApp_TimeoutUpDown,
                    scripts.StartProcess.Path, scripts.StartProcess.Arguments, scripts.StartProcess.Wait);
                T_User_StartApp_RunInVe.IsChecked = scripts.StartProcess.RunInVirtualEnvironment;
                T_User_StartApp_ApplicationId.SelectedValue = scripts.StartProcess.ApplicationId;   // ApplicationList holds the package's applications by now
            }

            if (scripts.ExitProcess != null)
            {
                DisplayFromScript(T_User_TermApp, T_User_TermApp_Path, T_User_TermApp_Arguments, T_User_TermApp_Wait, T_User_TermApp_Rollback, T_User_TermApp_TimeoutUpDown,
                    scripts.ExitProcess.Path, scripts.ExitProcess.Arguments, scripts.ExitProcess.Wait);
                // SelectedValue looks up the manifest's ApplicationId among the list's values; an
                // id that is not in the list leaves nothing selected.
                T_User_TermApp_ApplicationId.SelectedValue = scripts.ExitProcess.ApplicationId;
            }
        }

        public void DisplayFromMachineScripts()
        {
            ClearMachineScripts();

            MachineScripts scripts = Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts;
            if (scripts == null)
                return;

            // Machine scripts have add, remove, publish and unpublish slots, and none of them has
            // a run-in-VE or application control.
            if (scripts.AddPackage != null)
                DisplayFromScript(T_Machine_Add, T_Machine_Add_Path, T_Machine_Add_Arguments, T_Machine_Add_Wait, T_Machine_Add_Rollback, T_Machine_Add_TimeoutUpDown,
                    scripts.AddPackage.Path, scripts.AddPackage.Arguments, scripts.AddPackage.Wait);

            if (scripts.RemovePackage != null)
                DisplayFromScript(T_Machine_Remove, T_Machine_Remove_Path, T_Machine_Remove_Arguments, T_Machine_Remove_Wait, T_Machine_Remove_Rollback, T_Machine_Remove_TimeoutUpDown,
                    scripts.RemovePackage.Path, scripts.RemovePackage.Arguments, scripts.RemovePackage.Wait);

            if (scripts.PublishPackage != null)
                DisplayFromScript(T_Machine_Publish, T_Machine_Publish_Path, T_Machine_Publish_Arguments, T_Machine_Publish_Wait, T_Machine_Publish_Rollback, T_Machine_Publish_TimeoutUpDown,
                    scripts.PublishPackage.Path, scripts.PublishPackage.Arguments, scripts.PublishPackage.Wait);

            if (scripts.UnpublishPackage != null)
                DisplayFromScript(T_Machine_Unpublish, T_Machine_Unpublish_Path, T_Machine_Unpublish_Arguments, T_Machine_Unpublish_Wait, T_Machine_Unpublish_Rollback, T_Machine_Unpublish_TimeoutUpDown,
                    scripts.UnpublishPackage.Path, scripts.UnpublishPackage.Arguments, scripts.UnpublishPackage.Wait);
        }

        // One script into its row: the reverse of CopyFromUI_UserScripts/CopyFromUI_MachineScripts.
        private void DisplayFromScript(ToggleButton enabled, ComboBox path, TextBox arguments, ToggleButton wait, ToggleButton rollback, IntegerUpDown timeout,
                                       string scriptPath, string scriptArguments, CT_Wait scriptWait)
        {
            // A script that is present switches its row on, and its path and arguments are copied
            // as they stand.
            enabled.IsChecked = true;
            path.Text = scriptPath;
            arguments.Text = scriptArguments;
            // When there is no Wait element, the wait, rollback and timeout controls keep the
            // values the clear step gave them.
            if (scriptWait != null)
            {
                wait.IsChecked = true;
                rollback.IsChecked = scriptWait.RollbackOnError;
                // The timeout is shown only when TimeoutSpecified is true, the serializer's flag
                // for an optional value, so a missing timeout is not shown as 0.
                if (scriptWait.TimeoutSpecified)
                    timeout.Value = (int)scriptWait.Timeout;
            }
        }
    }
}
