/*
 * Copies the App-V script settings entered in the window's controls into the in-memory manifest
 * held by Current_RepackageAppV.appxmanifest.MemoryManifest, and backs the browse buttons and
 * argument tooltips of those controls. Each script slot has an enabling check box, a path box, an
 * arguments box, a wait box, a rollback box and a timeout up-down, and some user slots add
 * virtual-environment and application id controls. The two CopyFromUI methods read the controls on
 * each call and create, update or clear the matching manifest entries, so the manifest matches the
 * UI only as of the last call. Browse handlers share one file prompt and append to per-slot
 * ScriptPathList collections.
 */
using System;
using System.Management.Automation;
using System.Windows;
using System.IO;
using AppVManifestClasses;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Schema;

namespace SellaLor
{
    public partial class MainWindow : Window
    {



        /// <summary>
        /// Writes the six user script slots (PublishPackage, UnpublishPackage,
        /// StartVirtualEnvironment, TerminateVirtualEnvironment, StartProcess, ExitProcess) from
        /// their controls into MemoryManifest.AppV_UserScripts. Each slot is handled on its own
        /// with the same pattern: a checked enabling box creates or updates the entry, and an
        /// unchecked box sets it to null. Current_RepackageAppV, its appxmanifest and
        /// MemoryManifest are dereferenced without checks, so they must already exist when this
        /// runs. The UserScripts container is created on demand but never removed, even when every
        /// slot ends up null.
        /// </summary>
        private void CopyFromUI_UserScripts()
        {
            // user - Publish
            if (T_User_Publish.IsChecked == true)
            {
                // The container is created before the slot is touched, because the lines below
                // read and assign through AppV_UserScripts and would throw on null.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts = new UserScripts(); }
                // An existing PublishPackage object is reused rather than replaced, so any member
                // this method does not set keeps its earlier value; only Path, Arguments and Wait
                // are overwritten below.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage = new CT_CommandBaseType(); }

                // Path and Arguments take the boxes' text as is, including an empty string when a
                // box is blank; nothing checks that the path exists.
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage.Path = T_User_Publish_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage.Arguments = T_User_Publish_Arguments.Text;

                // When the wait box is checked, Wait is rebuilt from scratch on every call, so
                // rollback and timeout always match the current controls; when it is unchecked the
                // Wait entry is dropped entirely.
                if (T_User_Publish_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    // RollbackOnErrorSpecified is set to true in every case so the rollback value
                    // is marked present even when it is false; an unchecked or indeterminate
                    // rollback box (IsChecked false or null) both give false.
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_User_Publish_Rollback.IsChecked == true;

                    // A null up-down value means no timeout was entered, so the timeout is marked
                    // absent rather than written as zero. For example, a value of 30 gives Timeout
                    // 30 with TimeoutSpecified true, while a cleared box leaves Timeout at its
                    // default with TimeoutSpecified false.
                    if (T_User_Publish_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        // Timeout is stored as ulong, so the explicit cast unwraps the nullable
                        // up-down value; it is reached only after the null check above.
                        ctWait.Timeout = (ulong)T_User_Publish_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage.Wait = ctWait;
                }
                else
                {
                    // With waiting off the slot keeps no wait settings; the earlier CT_Wait is
                    // discarded, so re-checking the box later builds a fresh one from the current
                    // controls.
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage.Wait = null;
                }
            }
            else
            {
                // When the slot is disabled and no container exists there is nothing to clear, and
                // the container is not created just to hold a null slot.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.PublishPackage = null; }
            }

            // user - Unpublish
            if (T_User_Unpublish.IsChecked == true)
            {
                // Unpublish repeats the Publish steps against UnpublishPackage and its own
                // T_User_Unpublish controls.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts = new UserScripts(); }
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage = new CT_CommandBaseType(); }

                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage.Path = T_User_Unpublish_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage.Arguments = T_User_Unpublish_Arguments.Text;

                if (T_User_Unpublish_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_User_Unpublish_Rollback.IsChecked == true;

                    if (T_User_Unpublish_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        ctWait.Timeout = (ulong)T_User_Unpublish_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage.Wait = ctWait;
                }
                else
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage.Wait = null;
                }
            }
            else
            {
                // Unchecking Unpublish clears only that slot; the other user slots are left as
                // they are.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.UnpublishPackage = null; }
            }

            // user - Start VE
            if (T_User_StartVE.IsChecked == true)
            {
                // Start virtual environment follows the same create, update or clear steps as the
                // slots above, adding one extra setting.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts = new UserScripts(); }
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment = new CT_CommandBaseTypeWithRunInVE(); }

                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment.Path = T_User_StartVE_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment.Arguments = T_User_StartVE_Arguments.Text;
                // The Specified flag is set to true whatever the check box says, so for an enabled
                // slot RunInVirtualEnvironment is marked present and an unchecked box records an
                // explicit false.
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment.RunInVirtualEnvironmentSpecified = true;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment.RunInVirtualEnvironment = T_User_StartVE_RunInVe.IsChecked == true;

                if (T_User_StartVE_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_User_StartVE_Rollback.IsChecked == true;

                    if (T_User_StartVE_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        ctWait.Timeout = (ulong)T_User_StartVE_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment.Wait = ctWait;
                }
                else
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment.Wait = null;
                }
            }
            else
            {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartVirtualEnvironment = null; }
            }

            // user - Term VE
            if (T_User_TermVE.IsChecked == true)
            {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts = new UserScripts(); }
                // Terminate uses the plain CT_CommandBaseType, so unlike StartVirtualEnvironment
                // it has no run-in-virtual-environment setting to copy.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment = new CT_CommandBaseType(); }

                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment.Path = T_User_TermVE_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment.Arguments = T_User_TermVE_Arguments.Text;

                if (T_User_TermVE_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_User_TermVE_Rollback.IsChecked == true;

                    if (T_User_TermVE_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        ctWait.Timeout = (ulong)T_User_TermVE_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment.Wait = ctWait;
                }
                else
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment.Wait = null;
                }
            }
            else
            {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.TerminateVirtualEnvironment = null; }
            }

            // user - Start App
            if (T_User_StartApp.IsChecked == true)
            {
                // Each slot's outcome is independent of the others; enabling StartProcess does not
                // depend on whether any earlier slot was enabled.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts = new UserScripts(); }
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess = new CT_CommandBaseTypeWithRunInVEAndAppID(); }

                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.Path = T_User_StartApp_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.Arguments = T_User_StartApp_Arguments.Text;
                // As for StartVirtualEnvironment, the flag is marked present for every enabled
                // StartProcess entry, so an unchecked box stores false rather than omitting the
                // value.
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.RunInVirtualEnvironmentSpecified = true;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.RunInVirtualEnvironment = T_User_StartApp_RunInVe.IsChecked == true;
                // The 'as string' cast yields null when nothing is selected or the selected value
                // is not a string, which clears any earlier ApplicationId instead of throwing.
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.ApplicationId = T_User_StartApp_ApplicationId.SelectedValue as string;

                if (T_User_StartApp_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_User_StartApp_Rollback.IsChecked == true;

                    if (T_User_StartApp_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        ctWait.Timeout = (ulong)T_User_StartApp_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.Wait = ctWait;
                }
                else
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess.Wait = null;
                }
            }
            else
            {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.StartProcess = null; }
            }

            // user - Term App
            if (T_User_TermApp.IsChecked == true)
            {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts = new UserScripts(); }
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess = new CT_CommandBaseTypeAndAppID(); }

                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess.Path = T_User_TermApp_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess.Arguments = T_User_TermApp_Arguments.Text;
                // Same id handling as StartProcess: a missing or non-string selection stores null.
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess.ApplicationId = T_User_TermApp_ApplicationId.SelectedValue as string;

                if (T_User_TermApp_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_User_TermApp_Rollback.IsChecked == true;

                    if (T_User_TermApp_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        ctWait.Timeout = (ulong)T_User_TermApp_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess.Wait = ctWait;
                }
                else
                {

                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess.Wait = null;
                }
            }
            else
            {
                // Clearing ExitProcess leaves AppV_UserScripts in place even if this was its last
                // non-null slot.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_UserScripts.ExitProcess = null; }
            }

        }


        /// <summary>
        /// Writes the four machine script slots (AddPackage, RemovePackage, PublishPackage,
        /// UnpublishPackage) into MemoryManifest.AppV_MachineScripts using the same create, update
        /// or clear pattern as the user slots. All four use CT_CommandBaseType, so only Path,
        /// Arguments and Wait are set. It shares the precondition that Current_RepackageAppV and
        /// its manifest already exist, and never removes the MachineScripts container once created.
        /// The two CopyFromUI methods touch separate containers, so either can run first.
        /// </summary>
        private void CopyFromUI_MachineScripts()
        {

            //T_Machine_Add..................

            if (T_Machine_Add.IsChecked == true)
            {
                // As with the user scripts, the container must exist before AddPackage can be read
                // or assigned.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts = new MachineScripts(); }
                // An existing AddPackage is kept, so only its Path, Arguments and Wait are
                // refreshed on each call.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage = new CT_CommandBaseType(); }


                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage.Path = T_Machine_Add_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage.Arguments = T_Machine_Add_Arguments.Text;

                if (T_Machine_Add_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_Machine_Add_Rollback.IsChecked == true;

                    if (T_Machine_Add_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        // Example: an up-down value of 60 stores Timeout 60 with TimeoutSpecified
                        // true.
                        ctWait.Timeout = (ulong)T_Machine_Add_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage.Wait = ctWait;
                }
                else
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage.Wait = null;
                }
            }
            else
            {
                // Unchecking Add clears only AddPackage; the other machine slots and the container
                // are left untouched.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.AddPackage = null; }
            }

            //T_Machine_Remove..................

            if (T_Machine_Remove.IsChecked == true)
            {
                // Remove follows the Add steps against RemovePackage and the T_Machine_Remove
                // controls.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts = new MachineScripts(); }
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage = new CT_CommandBaseType(); }

                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage.Path = T_Machine_Remove_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage.Arguments = T_Machine_Remove_Arguments.Text;

                if (T_Machine_Remove_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_Machine_Remove_Rollback.IsChecked == true;

                    if (T_Machine_Remove_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        ctWait.Timeout = (ulong)T_Machine_Remove_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage.Wait = ctWait;
                }
                else
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage.Wait = null;
                }
            }
            else
            {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.RemovePackage = null; }
            }

            //T_Machine_Publish..................

            if (T_Machine_Publish.IsChecked == true)
            {
                // Machine Publish is stored in AppV_MachineScripts.PublishPackage, separate from
                // the user PublishPackage written by CopyFromUI_UserScripts.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts = new MachineScripts(); }
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage = new CT_CommandBaseType(); }


                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage.Path = T_Machine_Publish_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage.Arguments = T_Machine_Publish_Arguments.Text;

                if (T_Machine_Publish_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_Machine_Publish_Rollback.IsChecked == true;

                    if (T_Machine_Publish_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        ctWait.Timeout = (ulong)T_Machine_Publish_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage.Wait = ctWait;
                }
                else
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage.Wait = null;
                }
            }
            else
            {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.PublishPackage = null; }
            }

            //T_Machine_Unpublish..................

            if (T_Machine_Unpublish.IsChecked == true)
            {
                // Machine Unpublish likewise writes only AppV_MachineScripts.UnpublishPackage.
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts = new MachineScripts(); }
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage == null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage = new CT_CommandBaseType(); }


                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage.Path = T_Machine_Unpublish_Path.Text;
                Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage.Arguments = T_Machine_Unpublish_Arguments.Text;

                if (T_Machine_Unpublish_Wait.IsChecked == true)
                {
                    CT_Wait ctWait = new CT_Wait();
                    ctWait.RollbackOnErrorSpecified = true;
                    ctWait.RollbackOnError = T_Machine_Unpublish_Rollback.IsChecked == true;

                    if (T_Machine_Unpublish_TimeoutUpDown.Value != null)
                    {
                        ctWait.TimeoutSpecified = true;
                        ctWait.Timeout = (ulong)T_Machine_Unpublish_TimeoutUpDown.Value;
                    }
                    else
                    {
                        ctWait.TimeoutSpecified = false;
                    }
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage.Wait = ctWait;
                }
                else
                {
                    Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage.Wait = null;
                }
            }
            else
            {
                if (Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts != null)
                { Current_RepackageAppV.appxmanifest.MemoryManifest.AppV_MachineScripts.UnpublishPackage = null; }
            }

        }


        /// <summary>
        /// Shows a modal open-file dialog limited to .exe files and returns the chosen full path,
        /// or null when no file is confirmed. Every browse handler in this file calls it and treats
        /// null as a signal to change nothing.
        /// </summary>
        private string GetAnExeViaPrompt()
        {
            Microsoft.Win32.OpenFileDialog OpenFileDialog_Exe = new Microsoft.Win32.OpenFileDialog();
            OpenFileDialog_Exe.Title = "Select an executable file.";
            // The filter pairs a display label with the *.exe pattern, separated by '|', so only
            // files ending in .exe are listed.
            OpenFileDialog_Exe.Filter = "Exe File|*.exe";
            // The dialog only starts in this folder; the user can still browse elsewhere.
            OpenFileDialog_Exe.InitialDirectory = @"C:\Windows\System32";
            // With single selection, FileName holds exactly one path when the dialog is confirmed.
            OpenFileDialog_Exe.Multiselect = false;

            // ShowDialog blocks until the dialog closes and returns true only when the user
            // confirms a file.
            bool? result = OpenFileDialog_Exe.ShowDialog();

            if (result != null & result == true)
            {
                return OpenFileDialog_Exe.FileName;
            }
            else
            {
                // Null is the value callers test for, so a cancelled dialog never yields an empty
                // string.
                return null;
            }
        }


        /// <summary>
        /// Lets the user browse for an executable for the user Publish slot, appends it to that
        /// slot's path list and selects it; a cancelled dialog changes nothing.
        /// </summary>
        private void T_User_Publish_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                // The new ScriptPath gets the chosen file and a null second argument; the list is
                // not checked for duplicates, so picking the same file twice adds two entries.
                ScriptPathList_User_Publish.Add(new ScriptPath(result,null));
                // Count - 1 is the index of the entry just appended, so selecting it picks the new
                // file only if the path box lists ScriptPathList_User_Publish in the same order.
                // For example, with two entries already present the new file lands at index 2.
                T_User_Publish_Path.SelectedIndex = ScriptPathList_User_Publish.Count - 1;
            }
        }

        /// <summary>
        /// Same browse, append and select steps as the Publish handler, for the user Unpublish
        /// slot.
        /// </summary>
        private void T_User_Unpublish_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_User_Unpublish.Add(new ScriptPath(result, null));
                T_User_Unpublish_Path.SelectedIndex = ScriptPathList_User_Unpublish.Count - 1;
            }
        }


        /// <summary>
        /// Browse handler for the user start virtual environment slot, feeding
        /// ScriptPathList_User_StartVE.
        /// </summary>
        private void T_User_StartVE_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_User_StartVE.Add(new ScriptPath(result, null));
                T_User_StartVE_Path.SelectedIndex = ScriptPathList_User_StartVE.Count - 1;
            }
        }

        /// <summary>
        /// Browse handler for the user terminate virtual environment slot, feeding
        /// ScriptPathList_User_TermVE.
        /// </summary>
        private void T_User_TermVE_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_User_TermVE.Add(new ScriptPath(result, null));
                T_User_TermVE_Path.SelectedIndex = ScriptPathList_User_TermVE.Count - 1;
            }
        }



        /// <summary>
        /// Browse handler for the user start application slot; the application id is chosen
        /// separately and is not touched here.
        /// </summary>
        private void T_User_StartApp_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_User_StartApp.Add(new ScriptPath(result, null));
                T_User_StartApp_Path.SelectedIndex = ScriptPathList_User_StartApp.Count - 1;
            }
        }

        /// <summary>
        /// Browse handler for the user terminate application slot, feeding
        /// ScriptPathList_User_TermApp.
        /// </summary>
        private void T_User_TermApp_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_User_TermApp.Add(new ScriptPath(result, null));
                T_User_TermApp_Path.SelectedIndex = ScriptPathList_User_TermApp.Count - 1;
            }
        }



        /// <summary>
        /// Machine Add counterpart of the user browse handlers, appending to
        /// ScriptPathList_Machine_Add and selecting the new entry.
        /// </summary>
        private void T_Machine_Add_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_Machine_Add.Add(new ScriptPath(result, null));
                T_Machine_Add_Path.SelectedIndex = ScriptPathList_Machine_Add.Count - 1;
            }
        }

        /// <summary>
        /// Machine Remove browse handler, using ScriptPathList_Machine_Remove and
        /// T_Machine_Remove_Path.
        /// </summary>
        private void T_Machine_Remove_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_Machine_Remove.Add(new ScriptPath(result, null));
                T_Machine_Remove_Path.SelectedIndex = ScriptPathList_Machine_Remove.Count - 1;
            }
        }

        /// <summary>
        /// Machine Publish browse handler; its list is separate from the user Publish list, so a
        /// file picked here does not appear in the user slot.
        /// </summary>
        private void T_Machine_Publish_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_Machine_Publish.Add(new ScriptPath(result, null));
                T_Machine_Publish_Path.SelectedIndex = ScriptPathList_Machine_Publish.Count - 1;
            }
        }

        /// <summary>
        /// Machine Unpublish browse handler, using ScriptPathList_Machine_Unpublish.
        /// </summary>
        private void T_Machine_Unpublish_ButtonSelected(object sender, RoutedEventArgs e)
        {
            string result = GetAnExeViaPrompt();
            if (result != null)
            {
                ScriptPathList_Machine_Unpublish.Add(new ScriptPath(result, null));
                T_Machine_Unpublish_Path.SelectedIndex = ScriptPathList_Machine_Unpublish.Count - 1;
            }
        }



        // Tooltips

        private void T_User_Publishing_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            // Any exception from the tooltip helper is caught and ignored, so a failure while
            // preparing the tooltip does not propagate out of this event handler.
            try
            {
                // Passes the control that raised the event together with the user Publish path
                // box, pairing this arguments tooltip with its own slot's path.
                SetScriptArgumentsToolTipBasedOnPath(sender, T_User_Publish_Path);
            }
            catch { }
        }


        /// <summary>
        /// Unpublish tooltip: the same guarded call, paired with T_User_Unpublish_Path.
        /// </summary>
        private void T_User_Unpublishing_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_User_Unpublish_Path);
            }
            catch { }
        }

        /// <summary>
        /// Start virtual environment tooltip, paired with T_User_StartVE_Path.
        /// </summary>
        private void T_User_StartVE_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_User_StartVE_Path);
            }
            catch { }
        }

        /// <summary>
        /// Terminate virtual environment tooltip, paired with T_User_TermVE_Path.
        /// </summary>
        private void T_User_TermVE_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_User_TermVE_Path);
            }
            catch { }
        }

        /// <summary>
        /// Start application tooltip, paired with T_User_StartApp_Path.
        /// </summary>
        private void T_User_StartApp_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_User_StartApp_Path);
            }
            catch { }
        }

        /// <summary>
        /// Terminate application tooltip, paired with T_User_TermApp_Path.
        /// </summary>
        private void T_User_TermApp_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_User_TermApp_Path);
            }
            catch { }
        }

        /// <summary>
        /// Machine Add tooltip, paired with T_Machine_Add_Path; errors are swallowed as in the user
        /// handlers.
        /// </summary>
        private void T_Machine_Add_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_Machine_Add_Path);
            }
            catch { }
        }

        /// <summary>
        /// Machine Remove tooltip, paired with T_Machine_Remove_Path.
        /// </summary>
        private void T_Machine_Remove_ArgsTooltip(object sender, ToolTipEventArgs e)
        {
            try
            {
                SetScriptArgumentsToolTipBasedOnPath(sender, T_Machine_Remove_Path);
            }
            catch { }
        }









    }
}
