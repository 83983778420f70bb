/*
 * Turns a file type association that analysis flagged as a shell extension into a real shell
 * extension entry in the package. The handler passes the clicked row's analyzed item to the detail
 * method. That method builds a 64-bit shell extension with its COM class from the CLSID key in the
 * virtual registry, adds it to iapp and to the manifest extension list, and then strips the
 * matching shell commands from every file type association. The extensions tab is redrawn and the
 * button disabled only when the detail step returns true.
 */
using AppVManifestClasses;
using RepackageAppV;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        private void But_MissingShexFix(object sender, RoutedEventArgs e)
        {
            Button but = sender as Button;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            RepackageAppV.Analyzed_ShexInShellClothing curSISC = but.DataContext as RepackageAppV.Analyzed_ShexInShellClothing;
            

            if (But_MissingShexFixDetail(curSISC))
            {
                Display_Tab_Extensions();
                but.Content = "Fixed";
                but.IsEnabled = false;
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
        }


        /// <summary>
        /// Returns true when every step finishes. An exception is logged and gives false, but steps
        /// already applied, such as the added shell extension, stay in place.
        /// </summary>
        private Boolean But_MissingShexFixDetail(RepackageAppV.Analyzed_ShexInShellClothing sisc)
        {
            Boolean rc = false;
            try
            {
                // prepare SHEX with COM
                AppVManifestClasses.CT_ShellExtension newshex = new AppVManifestClasses.CT_ShellExtension();
                {
                    // The class bitness is fixed at 64, and only the x64 COM section is filled in.
                    newshex.Subcategory = ST_ShellExtensionSubcategory.FILE;
                    newshex.SubcategorySpecified = true;
                    newshex.UIEditing_IsEnabled = true;
                    newshex.Registration = new AppVManifestClasses.CT_ShellExtensionRegistration();
                    {
                        newshex.Registration.ShellExtensionHandler = new CT_ShellExtensionRegularHandler();
                        newshex.Registration.ShellExtensionHandler.ClassId = sisc.ShexComClsid;
                        newshex.Registration.ShellExtensionHandler.Classes = new CT_ShellExtensionRegularClasses();
                        newshex.Registration.ShellExtensionHandler.Classes.Class = new CT_ShellExtensionRegularClass[1];
                        newshex.Registration.ShellExtensionHandler.Classes.Class[0] = new CT_ShellExtensionRegularClass();
                        newshex.Registration.ShellExtensionHandler.Classes.Class[0].Name = sisc.Name;
                        newshex.Registration.ShellExtensionHandler.Classes.Class[0].Bitness = 64;
                        newshex.Registration.ShellExtensionHandler.Classes.Class[0].InnerContent = sisc.fta;
                    }

                    newshex.COM = new CT_Com();
                    {
                        newshex.COM.x64 = new CT_ComArchSpecific();
                        newshex.COM.x64.Class = new CT_ComClass();
                        newshex.COM.x64.Class.ClassId = sisc.ShexComClsid;
                        newshex.COM.x64.Class.Name = new CT_RegistryValueStringWithEncoding(sisc.Name);
                        // Library and ThreadingModel come from the InProcServer32 subkey, whose
                        // name is matched ignoring case, while ThreadingModel is matched by exact
                        // name. Without that subkey, InprocServer stays unset.
                        foreach (RepackageAppV.VRegKey curSubK in sisc.ShexComClsidKey.SubKeys)
                        {
                            if (curSubK.KeyName.Equals("InProcServer32", StringComparison.OrdinalIgnoreCase))
                            {
                                newshex.COM.x64.Class.InprocServer = new CT_InprocServer();
                                newshex.COM.x64.Class.InprocServer.Library = curSubK.DefaultValueString;
                                foreach (RepackageAppV.VRegItem curSubI in curSubK.SubItems)
                                {
                                    if (curSubI.Name.Equals("ThreadingModel"))
                                    {
                                        newshex.COM.x64.Class.InprocServer.ThreadingModel = curSubI.GetSzValue;
                                    }
                                }
                            }
                        }
                    }
                }
                // The new shell extension goes into iapp and, wrapped in a new AppVShellExtension
                // extension, into the manifest list.
                Current_RepackageAppV.iapp.ShellExtensions.AddShellExtension(newshex);
                // Add the SHEX with COM to the manifest
                AppVManifestClasses.CT_Extension newext = new AppVManifestClasses.CT_Extension();
                newext.Category = ST_ExtensionCategory.AppVShellExtension;
                newext.Item = newshex;
                Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList.Add(newext);
                // Remove the Shell/Apps/Hmm cloth item from the manifest
                foreach(AppVManifestClasses.CT_Extension curExt in Current_RepackageAppV.appxmanifest.MemoryManifest.Extensions.ExtensionList)
                {
                    // The shell extension just added is also enumerated here, but it is skipped
                    // because its category differs.
                    if (curExt.Category == ST_ExtensionCategory.AppVFileTypeAssociation)
                    {
                        AppVManifestClasses.CT_FileTypeAssociation clothitem = curExt.Item as AppVManifestClasses.CT_FileTypeAssociation;
                        // Only associations with a ProgId that holds shell commands are examined.
                        // The indexes of commands named like the analyzed item are collected.
                        if (clothitem.IsProgId && clothitem.ProgId.ShellCommands != null)
                        {
                            List<int> shelldel = new List<int>();
                            int cntr = 0;
                            foreach (AppVManifestClasses.CT_ShellCommand aSC in clothitem.ProgId.ShellCommands.ShellCommand)
                            {
                                if (aSC.Name.Value.Equals(sisc.Name))
                                {
                                    shelldel.Add(cntr);
                                }
                                cntr++;
                            }
                            // If every command matches, the whole ProgId is dropped.
                            if (shelldel.Count == clothitem.ProgId.ShellCommands.ShellCommand.Length)
                            {
                                clothitem.ProgId.ShellCommands = null;
                                clothitem.ProgId = null;
                            }
                            else
                            {
                                // Otherwise a shorter array is rebuilt from the unmatched
                                // commands, keeping their order. For example, with commands [open,
                                // X, print] and X matching, shelldel is [1], and the new array of
                                // length 3-1=2 holds open and print.
                                AppVManifestClasses.CT_ShellCommand[] mycmds = new AppVManifestClasses.CT_ShellCommand[clothitem.ProgId.ShellCommands.ShellCommand.Length - shelldel.Count];
                                int cntr2 = 0;
                                int cntr3 = 0;
                                foreach (AppVManifestClasses.CT_ShellCommand aSC in clothitem.ProgId.ShellCommands.ShellCommand)
                                {
                                    Boolean todelete = false;
                                    foreach (int curSD in shelldel)
                                    {
                                        if (curSD == cntr2)
                                        {
                                            todelete = true;
                                        }
                                    }
                                    if (!todelete)
                                    {
                                        mycmds[cntr3] = aSC;
                                        cntr3++;
                                    }
                                    cntr2++;
                                }
                                clothitem.ProgId.ShellCommands.ShellCommand = mycmds;
                            }
                        }
                        // An association left with neither a file extension nor a ProgId is
                        // disabled but stays in the list.
                        if (!clothitem.IsFext && !clothitem.IsProgId)
                        {
                            clothitem.UIEditing_IsEnabled = false;
                        }
                    }
                }


                rc = true;
            }
            catch (Exception _e)
            {
                SELLALOR_PROVIDER.EventWriteFixupError("But_MissingShexFix", _e.Message);
            }
            return rc;
        }
    }
}
