/*
 * Two checks over the AppPath extensions in a loaded package manifest. One flags an entry with a
 * non-empty PATHEnvironmentVariablePrefix, the other an entry with a non-empty ApplicationPath.
 * Each class fills its CommonData with an issue ID and texts in its constructor. RunAnalysis only
 * ever sets Detected to true and stops at the first match.
 */
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_HasAppPath4Dlls
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasAppPath4Dlls()
        {
            CommonData.IssueID = "PTH_001";
            CommonData.Explain = "AppPath Registration for dll search may not be supported by the MMPT. In affected MSIX packages, the application might not find its dll files and fail.";
            CommonData.Workaround = "The app may or may not actually depend on this setting. SellaLorX will detect and add the PSF DynamicLibraryFixup shim, or MSIX extension LoaderSearchOrder, to resolve.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Scans extensions in list order. Detected becomes true at the first AppVAppPath extension
        /// whose PATHEnvironmentVariablePrefix has at least one character. Later calls never reset
        /// it.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (cte.Category == ST_ExtensionCategory.AppVAppPath)
                {
                    // For the AppVAppPath category, the extension's Item is read as a CT_AppPath.
                    CT_AppPath appxp = cte.Item as CT_AppPath;
                    if (appxp.PATHEnvironmentVariablePrefix != null && appxp.PATHEnvironmentVariablePrefix.Length > 0)
                    {
                        //Yes, Path variable considerations only reflects when there are actual entries, because the default is a blank entry
                        this.CommonData.Detected = true;
                        break;
                    }
                }
            }
        }


    }

    public class MSIX_HasAppPath4Exes
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasAppPath4Exes()
        {
            CommonData.IssueID = "PTH_002";
            CommonData.Explain = "AppPath Registration for executable search may not be supported by the MMPT. In affected MSIX packages, the user or another app might not find the exe.";
            CommonData.Workaround = "SellaLorX will detect and add the MSIX extension ExecutionAlias to resolve.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Same scan as the DLL check but keyed on ApplicationPath. For example, an entry with
        /// ApplicationPath "" and a non-empty prefix sets only the DLL issue, not this one.
        /// </summary>
        public void RunAnalysis(AppxManifest appxmanifest)
        {
            foreach (AppVManifestClasses.CT_Extension cte in appxmanifest.MemoryManifest.Extensions.ExtensionList)
            {
                if (cte.Category == ST_ExtensionCategory.AppVAppPath)
                {
                    CT_AppPath appxp = cte.Item as CT_AppPath;
                    if (appxp.ApplicationPath != null && appxp.ApplicationPath.Length > 0)
                    {
                        //Only reflects when there are actual entries, because the default is a blank entry
                        this.CommonData.Detected = true;
                        break;
                    }
                }
            }
        }


    }

}
