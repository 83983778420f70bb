/*
 * Two issue records for App-V deletion markers: one for files and folders, one for registry keys
 * and values. Each constructor fills in its issue ID and texts. The registry check reads deletion
 * counts from a VRegClass.
 */
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_DeletionMarkersFilesFolders
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_DeletionMarkersFilesFolders()
        {
            CommonData.IssueID = "DEL_001";
            CommonData.Explain = "Deletion Markers for Files and Folders are not be supported by MSIX. These markers are used in App-V to hide native files and folders from the layering. In MSIX versions affected, incorrect functioning of the application might occur, depending on what is installed locally.";
            CommonData.Workaround = "Determine if required. No known workaround exists at this time.";
            CommonData.Detected = false;
        }

        public void RunAnalysis(FileSystemMetaData fsmd)
        {
        }
    }

    public class MSIX_DeletionMarkersRegistry
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_DeletionMarkersRegistry()
        {
            CommonData.IssueID = "DEL_002";
            CommonData.Explain = "Deletion Markers for Registry Keys and items may not be supported by the MMPT. These markers are used in App-V to hide native registry keys and items from the layering. In MSIX versions affected, incorrect functioning of the application might occur, depending on what is installed locally.";
            CommonData.Workaround = "SellaLorX can detect and support by using the RegLegacyFixup JavaBlock feature or deletion markers";
            CommonData.Detected = false;
        }

        /// <summary>
        /// Detected is set when the virtual registry holds at least one deletion key or at least
        /// one deletion value; for example, zero keys and two values is enough. It is never
        /// cleared.
        /// </summary>
        public void RunAnalysis(VRegClass vreg)
        {
            if (vreg.GetCountOfDeletionKeys > 0 || vreg.GetCountOfDeletionValues > 0)
            {
                CommonData.Detected = true;
            }
        }
    }
}
