/*
 * Two issue records over the manifest's extension list: MSIX_HasActiveX flags any AppVActiveX
 * extension, and MSIX_HasBrowserPlugin flags any AppVBrowserPlugin extension. Each constructor
 * sets its issue ID and texts. Each RunAnalysis sets Detected at the first matching category and
 * stops.
 */
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_HasActiveX
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasActiveX()
        {
            CommonData.IssueID = "PLG_001";
            CommonData.Explain = "ActiveX components in the package may not be supported by MSIX. While technically possible that the component is used for explorer, it is far more likely that it is intended for use inside of Internet Explorer.If IE is still in use, a loss of functionality may occur.";
            CommonData.Workaround = "Determine if required.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Only the category is compared. A package with both kinds of extension triggers this
        /// check and the browser-plugin check independently.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (cte.Category == ST_ExtensionCategory.AppVActiveX)
                {
                    this.CommonData.Detected = true;
                    break;
                }
            }
        }


    }


    public class MSIX_HasBrowserPlugin
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasBrowserPlugin()
        {
            CommonData.IssueID = "PLG_002";
            CommonData.Explain = "Browser Plugins and Extensions components in the package may not be supported by MSIX. If IE is still in use, a loss of functionality may occur.";
            CommonData.Workaround = "Determine if required.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Same scan as the ActiveX check, keyed on AppVBrowserPlugin; once set, Detected stays
        /// true.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (cte.Category == ST_ExtensionCategory.AppVBrowserPlugin)
                {
                    this.CommonData.Detected = true;
                    break;
                }
            }
        }


    }


}
