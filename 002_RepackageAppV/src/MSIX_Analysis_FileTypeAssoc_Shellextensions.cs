/*
 * Flags a package whose manifest holds any extension in the AppVShellExtension category, reporting
 * issue FTA_001. The constructor sets the texts, and RunAnalysis stops at the first match.
 */
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_FTAHasShellExtension
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_FTAHasShellExtension()
        {
            CommonData.IssueID = "FTA_001";
            CommonData.Explain = "Some Shell Extensions may not be supported by MSIX. The MMPT will detect and support a subset of what MSIX supports. Shell Extensions are implemented by the Desktop and other Explorer.exe processes, and application functionality may be lost.";
            CommonData.Workaround = "SellaLorX will detect missing shell extensions, and fix those that are possible. There is no known workaround for shell extension types not supported by the OS in a packaged app.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// One shell extension is enough; its kind is not examined, and later calls never clear
        /// Detected.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (cte.Category == ST_ExtensionCategory.AppVShellExtension)
                {
                    this.CommonData.Detected = true;
                    break;
                }
            }
        }
    }
}
