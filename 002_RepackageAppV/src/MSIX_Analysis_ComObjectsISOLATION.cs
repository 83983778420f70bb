/*
 * Flags a package whose App-V extensions configuration integrates COM with out-of-process access
 * enabled. The test reads only package-level settings from the in-memory manifest, not the
 * individual extensions the loop walks over.
 */
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_ExposesCOM
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_ExposesCOM()
        {
            CommonData.IssueID = "COM_001";
            CommonData.Explain = "Publishing of some COM objects to be available to external apps may not be supported by the MMPT. By default, App-V isolated these, but this App-V package has been configured to expose them. In MSIX packages, external access to COM objects are not externally exposed and a loss of integration may occur.";
            CommonData.Workaround = "Determine if required. No known workaround exists at this time, except for combining into a single package or using Shared Package Containers.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Stops at the first pass where the condition holds. Detected requires a COM configuration
        /// whose Mode is specified and equal to Integrated, and whose OutOfProcessEnabled is
        /// specified and true. Integrated mode with OutOfProcessEnabled false or unspecified leaves
        /// Detected false.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                // A null IntegratedCOMAttributes, or any other missing part, throws inside the try
                // and is swallowed, which leaves Detected unchanged for that pass.
                try
                {
                    if (appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration != null &&
                        appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM != null &&
                        appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.ModeSpecified == true &&
                        appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.Mode == ST_ComIntegrationState.Integrated &&
                        appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabledSpecified == true &&
                        appxmanifest.MemoryManifest.AppV_ExtensionsConfiguration.COM.IntegratedCOMAttributes.OutOfProcessEnabled == true)
                    {
                        //there is no extension category for this, it is just a flag at the package level
                        this.CommonData.Detected = true;
                        break;
                    }
                }
                catch { }
            }
        }
    }

}
