/*
 * Flags a package whose manifest contains any extension in the AppVApplicationCapabilities
 * category. The constructor fills in the issue ID and texts, and RunAnalysis sets Detected at the
 * first such extension.
 */
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_HasAppCapabilitiesRegistration
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasAppCapabilitiesRegistration()
        {
            CommonData.IssueID = "ACR_001";
            CommonData.Explain = "Application Capabilities Registration may not be supported by the MMPT. In affected packages, there will be differences in how end-users can select their own default applications for file types.";
            CommonData.Workaround = "The way FTA conflict is handled with MSIX packages is \"different\", and you really can't control that. The impact may be determined in testing the completed package in the presence of conflict.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Only the category is examined, so a single extension of that kind is enough. Detected is
        /// never cleared, so an earlier true result survives later calls.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (cte.Category == ST_ExtensionCategory.AppVApplicationCapabilities)
                {
                    this.CommonData.Detected = true;
                    break;
                }

            }
        }


    }
}
