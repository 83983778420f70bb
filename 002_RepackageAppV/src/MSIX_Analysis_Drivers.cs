/*
 * Decides whether a package carries driver-related content by checking three sources in order.
 * First come ingredient paths under driver, driver-store, spooler and INF folders. Next come
 * printer subkeys in two virtual registry locations, then service keys whose ImagePath ends in
 * .sys. The first hit sets Detected and ends the check, so later sources are examined only when
 * earlier ones found nothing.
 */
using System;
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_Drivers
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_Drivers()
        {
            CommonData.IssueID = "DRV_001";
            CommonData.Explain = "Drivers may not be supported by MSIX version. Microsoft's recommendation is that the driver portion of apps be separated off and deployed separately.";
            CommonData.Workaround = "Determine if required. It may be possible to deploy drivers externally through some other means. But you'd have the same issue in App-V.";
            CommonData.Detected = false;
        }

        /// <summary>
        /// The ingredient and printer checks return as soon as they find a hit; the service check
        /// breaks out of its loop, which is the last step anyway.
        /// </summary>
        public void RunAnalysis(VRegClass vreg, Ingredients ingredients)
        {
           
            //Loop thru ingredients - looking for entities in drivers directories
            foreach (Ingredient ingd in ingredients.IngredientList)
            {
                // PackageName is upper-cased before matching. "Root\VFS\SystemX86\drivers\foo.sys"
                // becomes "ROOT\VFS\SYSTEMX86\DRIVERS\FOO.SYS" and is detected by the .SYS test
                // below.
                if (ingd.PackageName.ToUpper().StartsWith(@"ROOT\VFS\SYSTEMX86\DRIVERS") ||
                     ingd.PackageName.ToUpper().StartsWith(@"ROOT\VFS\SYSWOW64\DRIVERS") ||
                     ingd.PackageName.ToUpper().StartsWith(@"ROOT\VFS\APPVSYSTEM32DRIVERSTORE") ||
                     ingd.PackageName.ToUpper().StartsWith(@"ROOT\VFS\APPVSYSTEM32SPOOL\DRIVERS"))
                {
                    // Inside the driver folders only .SYS and .DLL files count; other files there,
                    // such as .CAT, are ignored.
                    if (ingd.PackageName.ToUpper().EndsWith(".SYS"))
                    {
                        CommonData.Detected = true;
                        return;
                    }
                    if (ingd.PackageName.ToUpper().EndsWith(".DLL"))
                    {
                        CommonData.Detected = true;
                        return;
                    }
                }
                else if (ingd.PackageName.ToUpper().StartsWith(@"ROOT\VFS\WINDOWS\INF"))
                {
                    // Under the INF folder, both .INF and .PNF files count.
                    if (ingd.PackageName.ToUpper().EndsWith(".INF") || ingd.PackageName.ToUpper().EndsWith(".PNF"))
                    {
                        CommonData.Detected = true;
                        return;
                    }
                }
            }

            //search for registry driver stuff
            VRegKey vrkPrinter1 = vreg.FindKey(@"Registry\Machine\System\CurrentControlSet\Control\Print\Printers");
            // A printer key with any subkey is enough: the loop body returns on its first pass, so
            // the Count check alone decides.
            if (vrkPrinter1 != null && vrkPrinter1.SubKeys.Count > 0)
            {
                foreach (VRegKey vrk in vrkPrinter1.SubKeys)
                {
                    CommonData.Detected = true;
                    return;
                }
            }
            VRegKey vrkPrinter2 = vreg.FindKey(@"Registry\Machine\SOFTWARE\Microsoft\Windows NT\CurrentVersion\Print\Printers");
            if (vrkPrinter2 != null && vrkPrinter2.SubKeys.Count > 0)
            {
                foreach (VRegKey vrk in vrkPrinter2.SubKeys)
                {
                    CommonData.Detected = true;
                    return;
                }
            }

            //check for services.  There is generally a subkey for "Enum", so break of first subkey
            VRegKey vrkSvcs = vreg.FindKey(@"Registry\MACHINE\SYSTEM\CurrentControlSet\Services");
            if (vrkSvcs != null && vrkSvcs.SubKeys.Count > 0)
            {
                foreach (VRegKey vkr in vrkSvcs.SubKeys)
                {
                    // An exception while reading one service key is ignored, and the next key is
                    // tried.
                    try
                    {
                        // Only service keys with more than one value are examined.
                        if (vkr.SubItems.Count > 1)
                        {
                            VRegItem vri = vkr.FindSubItem("ImagePath");
                            // The ImagePath data is converted with
                            // StaticClass.Reg_DataArrayToString and compared with a case-sensitive
                            // EndsWith. So "...\foo.sys" matches but "...\FOO.SYS" does not.
                            if (vri != null && StaticClass.Reg_DataArrayToString(vri.Data).EndsWith(@".sys"))
                            {
                                CommonData.Detected = true;
                                //break for skvr
                                break;
                            }
                        }
                    }
                    catch { }//ignore
                }
            }
        }


    }
}
