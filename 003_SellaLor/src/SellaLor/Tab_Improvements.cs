/*
 * Prepares shared images and help documents for the improvement tabs, and resets and redraws the
 * analysis and fix-up section of the main window. One-time initialization loads icons from the
 * assembly's embedded resources. FD_FromEmbedded, the help-document loader, is shared by the other
 * tab files. Clearing restores every expander to its base header with empty content and discards
 * the previous analysis. Displaying redraws each fix-up section from _PackageAnalysis only when an
 * analysis exists, and sets the apply-all button and the license notice according to
 * IsProductLicensed.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls;
using SellaLor.Constants;
using Xceed.Wpf.Toolkit;
using System.Windows.Media.Imaging;
using RepackageAppV.IAPP;
using System.Linq;

namespace SellaLor
{
    public partial class MainWindow
    {
        /////////////////////////////////////////////////////////////////////////////// ONE TIME INITIALIZATION
        public void OneTimeInitialization_Tab_Improvement()
        {
            // Resources are looked up by full manifest name, namespace plus folder plus file. A
            // name that does not match yields a null image source rather than an exception.
            Assembly assembly = Assembly.GetExecutingAssembly();
            ImageSourceIssueCaution = ImageSourceFromEmbeddedIcon(assembly, "SellaLor.Icons.IssueCaution.ico");
            ImageSourceIssueError = ImageSourceFromEmbeddedIcon(assembly, "SellaLor.Icons.IssueError.ico");
            ImageSourceIssueOK = ImageSourceFromEmbeddedIcon(assembly, "SellaLor.Icons.IssueOK.ico");
            ImageSourceIssueCleanup = ImageSourceFromEmbeddedIcon(assembly, "SellaLor.Icons.IconCleanup.ico");
            ImageSourceInfo12 = ImageSourceFromEmbeddedIcon(assembly, "SellaLor.Icons.Info.ico");
            ImageSourcePluginInfo = ImageSourceFromEmbeddedIcon(assembly, "SellaLor.Icons.Info.ico");

            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = ImageSourceInfo24;
            // ImageSourceInfo24 is read here, not set, so it must already be loaded for the button
            // to show an icon.
            Improvements_Info.Content = img;

            System.Windows.Controls.Image img2 = new System.Windows.Controls.Image();
            img2.Source = ImageSourcePluginInfo;
            Improvements_Plugins_Info.Content = img2;
        }

        private System.Windows.Documents.FlowDocument FD_FromEmbedded(string assname, string embeddedreference)
        {
            System.Windows.Documents.FlowDocument retval = null;
            try
            {
                // Loads a compiled XAML FlowDocument through a pack-style relative URI,
                // "/<assembly>;component/<path>". A result that is not a FlowDocument throws on
                // the cast.
                retval = (System.Windows.Documents.FlowDocument)System.Windows.Application.LoadComponent(new System.Uri("/" + assname + ";component/" + embeddedreference, System.UriKind.Relative));
                // Reading Name makes a null result throw inside the try. Any load failure is
                // logged as a fix-up error, and the method returns null.
                string temp = retval.Name;
            }
            catch (Exception ex)
            {
                // Fixup Error
                SELLALOR_PROVIDER.EventWriteFixupError("Internal Exception on FD_FromEmbedded", ex.Message);
            }
            return retval;
        }

        private System.Drawing.Image ImageFromEmbeddedPng(Assembly thisExe, string embeddedreference)
        {
            // Returns null whenever the resource is missing or cannot be decoded; every exception
            // is discarded.
            System.Drawing.Image bitmap = null;
            try
            {
                Stream imageStream = thisExe.GetManifestResourceStream(embeddedreference);
                bitmap = System.Drawing.Image.FromStream(imageStream);
                imageStream.Close();
            }
            catch
            {
            }
            return bitmap;
        }

        /// <summary>
        /// Converts an embedded icon resource to a WPF ImageSource via a GDI+ bitmap. It returns
        /// null when the resource does not exist. The height and width defaults of 16 are used only
        /// by the fallback path.
        /// </summary>
        private System.Windows.Media.ImageSource ImageSourceFromEmbeddedIcon(Assembly thisExe, string embeddedreference, int height = 16, int width = 16)
        {
            var converter = new System.Windows.Media.ImageSourceConverter();

            Stream iconStream = thisExe.GetManifestResourceStream(embeddedreference);
            if (iconStream != null)
            {
                System.Drawing.Image ihold = System.Drawing.Image.FromStream(iconStream);
                Bitmap bitmap = (Bitmap)ihold;
                System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                try
                {
                    // First tries converting the full decoded image through an HBITMAP.
                    System.IntPtr intPtr = ((Bitmap)bitmap).GetHbitmap();
                    image.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                }
                catch
                {
                    // If that fails, it shrinks the image to a width-by-height thumbnail (16x16 by
                    // default) and converts that instead. A failure here propagates to the caller.
                    bitmap = (Bitmap)ihold.GetThumbnailImage(width, height, new System.Drawing.Image.GetThumbnailImageAbort(() => false), IntPtr.Zero);
                    image = new System.Windows.Controls.Image();

                    System.IntPtr intPtr = ((Bitmap)bitmap).GetHbitmap();
                    image.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                }
                bitmap.Dispose();
                iconStream.Dispose();
                // The returned ImageSource no longer depends on the bitmap or stream, so both are
                // disposed before returning.
                return image.Source;
            }
            else return null;
        }

        /////////////////////////////////////////////////////////////////////////////// CLEAROUT and DISPLAY
        public void Clearout_PackageUI_Tab_Improvements()
        {
            // Resets every fix-up expander to its base header and empty content, and empties the
            // analysis and plugin panels, so nothing from the previous package remains.
            NonFixAnalysisSP.Children.Clear();

            Expander_Fix_Shortcuts.Header = "Shortcut Issues and Fix-ups";
            Expander_Fix_Shortcuts.Content = "";

            Expander_Fix_ApplicationCapabilities.Header = "Application Capabilities (FTA) Registration Issues and Fix-ups";
            Expander_Fix_ApplicationCapabilities.Content = "";

            Expander_Fix_AppPaths.Header = "AppPath Issues and Fix-ups";
            Expander_Fix_AppPaths.Content = "";

            Expander_Fix_GroupPolicies.Header = "Group Policy Object Issues and Fix-ups";
            Expander_Fix_GroupPolicies.Content = "";

            Expander_Fix_VCRuntimes.Header = "VC++ Runtime Publishing Fix/Cleanup";
            Expander_Fix_VCRuntimes.Content = "";

            Display_PluginItems.Children.Clear();

            Expander_Fix_KeysAndFolders.Header = "Key/Folder Merge/Override/Delete Fix - up";
            Expander_Fix_KeysAndFolders.Content = "";

            Expander_Fix_DotNetFiles4Compile.Header = "DotNet MSIL Needing Compilation Fix-up";
            Expander_Fix_DotNetFiles4Compile.Content = "";

            Expander_Fix_InstallerCache.Header = "Windows Installer Cache Intelligent Cleanup";
            Expander_Fix_InstallerCache.Content = "";

            Expander_Fix_DotNetFiles4Remove.Header = "DotNet Compiled Only without MSIL Cleanup";
            Expander_Fix_DotNetFiles4Remove.Content = "";

            Expander_Fix_DotNetLogs.Header = "DotNet logging Cleanup";
            Expander_Fix_DotNetLogs.Content = "";

            Expander_Fix_WmiFlotsam.Header = "WMI Cleanup";
            Expander_Fix_WmiFlotsam.Content = "";

            Expander_Fix_RegistryFlotsam.Header = "Registry Cleanup";
            Expander_Fix_RegistryFlotsam.Content = "";

            Expander_Fix_FileSystemFlotsam.Header = "FileSystem Cleanup";
            Expander_Fix_FileSystemFlotsam.Content = "";

            // The old analysis is dropped. Display_Tab_Improvements draws nothing until a new one
            // is assigned.
            _PackageAnalysis = null;
            _PossibleImprovements = new PossibleImprovements();

            Button_ApplyAllFixes.Content = "Apply All Fixes";
            // Apply All Fixes is usable only for a licensed product.
            if (IsProductLicensed)
                Button_ApplyAllFixes.IsEnabled = true;
            else
                Button_ApplyAllFixes.IsEnabled = false;

            // The MSIX analysis panel stays hidden until Display_Tab_Improvement_MSIXAnal runs for
            // a new analysis.
            T_UC_MSIX_Anal.Visibility = Visibility.Hidden;
        }

        public void Display_Tab_Improvements()
        {
            // nothing to display if not loaded
            if (_PackageAnalysis != null)
            {
                // update UI from current analysis
                Display_Tab_NonImprovements();

                // Each fix-up section is redrawn in a fixed order from the same analysis.
                Display_Tab_Improvement_Shortcut();
                Display_Tab_Improvement_ApplicationCapabilities();
                Display_Tab_Improvement_AppPaths();
                Display_Tab_Improvement_Policies(true);
                Display_Tab_Improvement_VCRuntimes();
                Display_Tab_Improvement_Plugins();
                Display_Tab_Improvement_KeysAndFolders();
                Display_Tab_Improvement_ShexInShellClothing();
                Display_Tab_Improvement_DotNetFiles4Compile();
                Display_Tab_Improvement_FileSystemManifestShortNames();
                Display_Tab_Improvement_DotNetFiles4Remove();
                Display_Tab_Improvement_InstallerCache(true);
                Display_Tab_Improvement_DotNetLogs();
                Display_Tab_Improvement_WmiFlotsam();
                Display_Tab_Improvement_RegistryFlotsam();
                Display_Tab_Improvement_FileSystemFlotsam();

                Display_Tab_Improvement_MSIXAnal();

                // The license notice uses the processed color when licensed and the normal color
                // otherwise, matching the enabled state of Apply All Fixes.
                if(IsProductLicensed)
                {
                    Button_ApplyAllFixes.IsEnabled = true;
                    NotLicensedInfo.Foreground = ImprovementsColorProcessed;
                }
                else
                {
                    Button_ApplyAllFixes.IsEnabled = false;
                    NotLicensedInfo.Foreground = ImprovementsColor;
                }
            }
        }
    }

}
