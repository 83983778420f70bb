/*
 * Looks for a non-empty EventMessageFile value anywhere under an EventLog key among the virtual
 * registry's services. RunAnalysis locates that key, and ProcessEventLogNode walks every key below
 * it.
 */
using System;
using AppVManifestClasses;
using RepackageAppV;

namespace RepackageAppV
{
    public class MSIX_HasEtwFormatter
    {
        public MSIX_AnalCommonData CommonData;

        public MSIX_HasEtwFormatter()
        {
            CommonData.IssueID = "ETW_001";
            CommonData.Explain = "Event Trace Formatters may not be supported by MSIX. Events may still be logged and viewed, but the event formatting is lost.";
            CommonData.Workaround = "SellaLorX has support to detect, but the fix is currently waiting for improved support by Microsoft.";
            CommonData.Detected = false;
        }

        public void RunAnalysis(VRegClass vreg)
        {


            VRegKey vrkEvlog = vreg.FindKey(@"Registry\MACHINE\SYSTEM\CurrentControlSet\Services");
            if (vrkEvlog != null && vrkEvlog.SubKeys.Count > 0)
            {
                foreach (VRegKey vkr in vrkEvlog.SubKeys)
                {
                    // Once a hit has been found, the remaining services subkeys are skipped.
                    if (this.CommonData.Detected == false)
                    {
                        try
                        {
                            // The name test is case-insensitive, and an EventLog key without
                            // subkeys is not walked.
                            if (vkr.SubKeys.Count > 0 && vkr.KeyName.ToUpper().Equals("EVENTLOG"))
                            {
                                ProcessEventLogNode(vkr);
                            }
                        }
                        catch { }
                    }
                }
            }
        }
        /// <summary>
        /// Works depth-first, visiting all subkeys before testing the key itself. It does not stop
        /// early, so a whole EventLog tree is walked even after Detected turns true. Only keys with
        /// more than one value are tested.
        /// </summary>
        private void ProcessEventLogNode(VRegKey Key)
        {
            if (Key.SubKeys.Count > 0)
            {
                foreach (VRegKey vkr in Key.SubKeys)
                {
                    ProcessEventLogNode(vkr);   //recursion
                }
            }
            if (Key.SubItems.Count > 1)
            {
                try
                {
                    // A key whose EventMessageFile cannot be read throws here and is skipped by
                    // the catch. A value that converts to an empty string does not count.
                    string eventMessageFile = StaticClass.Reg_DataArrayToString(Key.FindSubItem("EventMessageFile").Data);
                    if (null != eventMessageFile && eventMessageFile.Length > 0)
                    {
                        this.CommonData.Detected = true;
                    }
                }
                catch { }
            }
        }

    }
}
