/*
 * Flags a package that has any AppVEnvironmentVariables extension. The constructor fills in issue
 * ENV_001's texts, and RunAnalysis sets Detected at the first match.
 */
using System;
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_HasEnvVars
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasEnvVars()
        {
            CommonData.IssueID = "ENV_001";
            CommonData.Explain = "Environment Variables may not be supported by the MMPT. In MSIX, a loss of functionality may occur.";
            CommonData.Workaround = "The PackageSupport Framework EnvVarFixup will fix environment variables needed inside the package, except for any PATH variable changes. SellaLorX will detect and fix using the EnvVarFixup or LoaderSearchOrder as appropriate.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Only presence counts: one such extension sets Detected regardless of the variables it
        /// holds, and a later call never clears it.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (cte.Category == ST_ExtensionCategory.AppVEnvironmentVariables)
                {
                    this.CommonData.Detected = true;
                    break;
                }
            }
        }


    }
}
