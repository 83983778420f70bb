/*
 * Flags a package that declares any AppVFonts extension, reporting issue FON_001 with texts set in
 * the constructor.
 */
using RepackageAppV;
using AppVManifestClasses;

namespace RepackageAppV
{
    public class MSIX_HasFonts
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasFonts()
        {
            CommonData.IssueID = "FON_001";
            CommonData.Explain = "Fonts in the package may not be supported by the MMPT. In affected packages, windows will use the closest matching font installed in the base OS. This may affect functionality.";
            CommonData.Workaround = "The MMPT supports some fonts, but not all.  SellaLorX will detect and fix the missing ones.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// The first font extension sets Detected and ends the scan. Fonts present only as files,
        /// without such an extension, are not counted here.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (cte.Category == ST_ExtensionCategory.AppVFonts)
                {
                    this.CommonData.Detected = true;
                    break;
                }
            }
        }
    }

}
