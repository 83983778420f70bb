/*
 * Finds which native-image compilers are installed and queues assemblies for them. A batch script
 * then compiles each queue, and its log output is gathered. The constructor scans the 32-bit and
 * 64-bit framework folders once and keeps a compiler for each v2 or v4 folder that holds ngen.exe.
 * AddFileToList then sorts each file into every available queue that matches its runtime version.
 * RunNgensNow must come after all files are added, because it runs each non-empty queue and joins
 * the results.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using RepackageAppV;

namespace SellaLor
{
    public class NgenComps
    {
        /// <summary>
        /// A slot stays null when no matching framework folder with ngen.exe was found, and every
        /// method skips a null slot.
        /// </summary>
        private NgenComp v2 = null;
        private NgenComp v4 = null;
        private NgenComp v2x64 = null;
        private NgenComp v4x64 = null;

        // constructor instantiates the available framework changers
        public NgenComps()
        {
            // determine what is available
            DetermineWhichAvailable();
        }

        public void AddFileToList(string filename, string imageruntime)
        {
            // The same file can land in two queues. For example, "v2.0.50727" goes to both v2 and
            // v2x64 when both exist. imageruntime must not be null, or Contains throws.
            if (v2!= null && imageruntime.Contains("v2.")) { v2.FileNamesAndResults.Add(new FileNameAndResult(filename)); }
            if (v4 != null && imageruntime.Contains("v4.")) { v4.FileNamesAndResults.Add(new FileNameAndResult(filename)); }
            if (v2x64 != null && imageruntime.Contains("v2.")) { v2x64.FileNamesAndResults.Add(new FileNameAndResult(filename)); }
            if (v4x64 != null && imageruntime.Contains("v4.")) { v4x64.FileNamesAndResults.Add(new FileNameAndResult(filename)); }
            // no return value needed - does not return log comments
        }

        // called by actual remediation after the file system remediation is complete
        public string RunNgensNow()
        {
            // The logs are joined in a fixed order: v2, v4, v2x64, v4x64. The result is an empty
            // string when no queue has files.
            string results = "";
            if (v2 != null && v2.FileNamesAndResults.Count > 0) { results += RunNgenQueueNow(v2); }
            if (v4 != null && v4.FileNamesAndResults.Count > 0) { results += RunNgenQueueNow(v4); }
            if (v2x64 != null && v2x64.FileNamesAndResults.Count > 0) { results += RunNgenQueueNow(v2x64); }
            if (v4x64 != null && v4x64.FileNamesAndResults.Count > 0) { results += RunNgenQueueNow(v4x64); }
            return results;
        }

        public string RunNgenQueueNow(NgenComp vNC)
        {
            string results = "";

            // A GUID name keeps each run's script apart. The delete below is there because
            // FileMode.CreateNew throws if the file already exists.
            string batchfilename = System.IO.Path.GetTempPath() + System.Guid.NewGuid().ToString() + ".cmd";
            if (System.IO.File.Exists(batchfilename)) { System.IO.File.Delete(batchfilename); }
            System.IO.FileStream fs = new System.IO.FileStream(batchfilename, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write);
            if (fs != null)
            {
                // GetCompileScript supplies the whole batch text for this queue.
                using (StreamWriter scriptFile = new StreamWriter(fs)) { scriptFile.Write(vNC.GetCompileScript()); }
                fs.Close();

                System.Diagnostics.Process batchwindow = new System.Diagnostics.Process();
                // The script path is quoted so that /c still works when the temp folder path
                // contains spaces.
                batchwindow.StartInfo.Arguments = "/c  \"" + batchfilename + "\"";
                // When the process is not in the Administrators role, the runas verb asks Windows
                // to start cmd elevated.
                if (!isAdmin())
                {
                    batchwindow.StartInfo.Verb = "runas";
                }
                batchwindow.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                batchwindow.StartInfo.CreateNoWindow = true;
                batchwindow.StartInfo.FileName = "cmd.exe";
                try
                {
                    batchwindow.Start();
                    // This blocks the caller until the script ends, so the log is read only after
                    // compilation has finished.
                    batchwindow.WaitForExit();
                    results += vNC.GetLogChanges();
                }
                catch (System.ComponentModel.Win32Exception) { }
                // The script is deleted whether or not it ran. Errors from the delete are ignored,
                // so a file still in use is simply left behind.
                try { new System.IO.FileInfo(batchfilename).Delete(); } catch { }
            }

            return results;
        }

        /// <summary>
        /// Runs once from the constructor and fills the four slots.
        /// </summary>
        private void DetermineWhichAvailable()
        {
            // determine what ngen is available
            string v2Path32 = Environment.GetEnvironmentVariable("windir") + @"\Microsoft.Net\Framework";
            string v2Path64 = Environment.GetEnvironmentVariable("windir") + @"\Microsoft.Net\Framework64";

            // IF the path exists
            if (System.IO.Directory.Exists(v2Path32))
            {
                // iterate the folder contents
                foreach (string eachFolder in System.IO.Directory.EnumerateDirectories(v2Path32))
                {
                    // The folder's own name is taken after the last backslash. For example,
                    // "...\Framework\v4.0.30319" gives "v4.0.30319", which starts with "v4". If
                    // several folders match, the last one enumerated fills the slot.
                    if ((eachFolder.Substring(eachFolder.LastIndexOf(@"\") + 1).StartsWith("v2")) && System.IO.File.Exists(eachFolder + @"\ngen.exe")) { v2 = new NgenComp(eachFolder); }
                    if ((eachFolder.Substring(eachFolder.LastIndexOf(@"\") + 1).StartsWith("v4")) && System.IO.File.Exists(eachFolder + @"\ngen.exe")) { v4 = new NgenComp(eachFolder); }
                }
            }

            // IF the path exists
            if (System.IO.Directory.Exists(v2Path64))
            {
                // iterate the folder contents
                foreach (string eachFolder in System.IO.Directory.EnumerateDirectories(v2Path64))
                {
                    // This is the 64-bit twin of the scan above and fills the x64 slots from
                    // Framework64.
                    if ((eachFolder.Substring(eachFolder.LastIndexOf(@"\") + 1).StartsWith("v2")) && System.IO.File.Exists(eachFolder + @"\ngen.exe")) { v2x64 = new NgenComp(eachFolder); }
                    if ((eachFolder.Substring(eachFolder.LastIndexOf(@"\") + 1).StartsWith("v4")) && System.IO.File.Exists(eachFolder + @"\ngen.exe")) { v4x64 = new NgenComp(eachFolder); }
                }
            }

        }


        /// <summary>
        /// Decides whether RunNgenQueueNow must request elevation.
        /// </summary>
        private bool isAdmin()
        {
            return (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }

    /// <summary>
    /// Pairs a queued file name with an outcome.
    /// </summary>
    public class FileNameAndResult
    {
        public string Filename;
        /// <summary>
        /// The result is nullable, so it can be true, false or null. It stays null unless something
        /// sets it.
        /// </summary>
        public bool? Result;

        public FileNameAndResult(string filename)
        {
            Filename = filename;
        }
    }
}
