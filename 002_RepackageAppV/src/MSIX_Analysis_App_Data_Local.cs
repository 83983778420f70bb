/*
 * Flags a package when any ingredient's PackageName contains VFS\Local AppData, using the texts
 * the constructor sets for issue APD_001. RunAnalysis stops at the first hit and never clears
 * Detected.
 */
using System;
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_AppDataLocal
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_AppDataLocal()
        {
            CommonData.IssueID = "APD_001";
            CommonData.Explain = "Files in AppData/Local folder may not be supported by MSIX without help. When present, the file may be the package VFS folder but VFS layering in the MSIX runtime does not allow the app see it.";
            CommonData.Workaround = "The PSF supports this via the FileRedirectionFixup or MfrFixup shims.  SellaLorX will detect and fix.";
            CommonData.Detected = false;
        }

        public void RunAnalysis(Ingredients ingredients)
        {
            foreach (Ingredient ingr in ingredients.IngredientList)
            {
                // This is a case-sensitive substring match on the stored path, so "vfs\local
                // appdata" would not match.
                if (ingr.PackageName.Contains(@"VFS\Local AppData"))
                {
                    this.CommonData.Detected = true;
                    break;
                }
            }
        }


    }
}
