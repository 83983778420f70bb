/*
 * Two issue records, ADC_001 and ADC_002, that share one test: whether any ingredient's
 * PackageName contains the text VFS\Common AppData. They differ only in their IssueID and texts,
 * so for a given ingredient list both report the same Detected value.
 */
using System;
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_AppDataCommon1
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_AppDataCommon1()
        {
            CommonData.IssueID = "ADC_001";
            CommonData.Explain = "Files in AppData/Common folder may not be supported by MSIX version without help. When present, the file may be the package VFS folder but VFS layering in the MSIX runtime does not allow the app see it.";
            CommonData.Workaround = "The PSF supports this via the FileRedirectionFixup or MfrFixup shim.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Contains is ordinal and case-sensitive, so "Root\VFS\Common AppData\x.ini" matches while
        /// "ROOT\VFS\COMMON APPDATA\x.ini" does not. The loop stops at the first match.
        /// </summary>
        public void RunAnalysis(Ingredients ingredients)
        {
            foreach (Ingredient ingr in ingredients.IngredientList)
            {
                if (ingr.PackageName.Contains(@"VFS\Common AppData"))
                {
                    this.CommonData.Detected = true;
                    break;
                }
            }
        }


    }

    public class MSIX_AppDataCommon2
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_AppDataCommon2()
        {
            CommonData.IssueID = "ADC_002";
            CommonData.Explain = "Files in AppData/Common folder may not be supported by MSIX version without help. When present in the package, the file is likely to require write access, but MSIX will not permit this.";
            CommonData.Workaround = "The PSF supports this via the FileRedirectionFixup  or MfrFixup shim.  SellaLorX will detect and fix";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Same test as MSIX_AppDataCommon1; if the path rule changes, the two must be kept in
        /// step.
        /// </summary>
        public void RunAnalysis(Ingredients ingredients)
        {
            foreach (Ingredient ingr in ingredients.IngredientList)
            {
                if (ingr.PackageName.Contains(@"VFS\Common AppData"))
                {
                    this.CommonData.Detected = true;
                    break;
                }
            }
        }


    }


}
