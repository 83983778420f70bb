/*
 * Appends one history record to an existing package history XML file and returns a text log of the
 * steps it finished. AddToHistoryFile first copies the file to a .bak.xml neighbour and then loads
 * it. It builds a PackageHistoryItem element in the history namespace, with attributes that mix
 * machine facts with fixed strings. The machine facts are OS bitness, the browser executable's
 * version when it can be read, UI culture, user and system folders, and station and user names. It
 * stamps the element with the new package version and a UTC time, appends it under the root and
 * saves over the original. Failures go to the event log and into the returned message, not out as
 * exceptions.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Xml.Linq;

namespace RepackageAppV
{
    internal class PackageHistory
    {


        public string AddToHistoryFile(string Filename, string NewPackageVersionGuid, DateTime Timestamp)
        {
            string retMsg = "";
            try
            {
                try
                {
                    FileInfo fi = new FileInfo(Filename);
                    // CopyTo does not overwrite, so if a .bak.xml already exists the copy throws.
                    // That failure is only logged, and the history update still goes ahead.
                    fi.CopyTo(Filename.Replace(".xml",".bak.xml"));
                }
                catch (Exception ex)
                {
                    RepackageAppv.DumpToEventlog( 1,"HIstory backup exception: " + ex.Message,1);
                }

                // If the load fails, control jumps to the outer catch, nothing is saved and the
                // message ends with ERROR.
                XDocument hdoc = XDocument.Load(Filename);
                retMsg += "\n\tFile openned.";

                //PackageHistoryItem
                XNamespace ns = "http://schemas.microsoft.com/appv/2010/PackageHistory";
                string osBit = "";
                string ieVer = null;

                // The browser path depends on bitness, and on a 64-bit OS the Program Files (x86)
                // copy is read. Any failure to read the version leaves ieVer null, and then the
                // IEVersion attribute is left out.
                if (Environment.Is64BitOperatingSystem)
                {
                    osBit = "64";
                    try
                    {
                        ieVer =  FileVersionInfo.GetVersionInfo(@"C:\Program Files (x86)\Internet Explorer\iexplore.exe").ProductVersion;
                    }
                    catch {}
                }
                else
                {
                    osBit = "32";
                    try
                    {
                        ieVer = FileVersionInfo.GetVersionInfo(@"C:\Program Files\Internet Explorer\iexplore.exe").ProductVersion;
                    }
                    catch { }
                }


                // Reference Microsoft's HISTORY file example
                XElement shr = new XElement(ns + "PackageHistoryItem");
                shr.Add(new XAttribute("SaveMode", "eSave"));
                shr.Add(new XAttribute("InUpgrade", "true"));
                shr.Add(new XAttribute("Locale", System.Threading.Thread.CurrentThread.CurrentUICulture.Name));
                shr.Add(new XAttribute("PackagingEngine", "LorroTia"));
                shr.Add(new XAttribute("PackageOSBitness", osBit));
                if (ieVer != null)
                    shr.Add(new XAttribute("IEVersion", ieVer));
                shr.Add(new XAttribute("NetFrameworkVersion", "4.7.2115"));
                shr.Add(new XAttribute("RemoteSession", "1"));
                shr.Add(new XAttribute("TerminalServices", "0"));
                shr.Add(new XAttribute("LastRebootNormal", "0"));
                shr.Add(new XAttribute("Processor", "2 X Intel64 Family 6 Model 78 Stepping 3, GenuineIntel"));
                shr.Add(new XAttribute("SystemType", "1"));
                shr.Add(new XAttribute("UserFolder", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) ));
                shr.Add(new XAttribute("WindowsFolder", Environment.GetFolderPath(Environment.SpecialFolder.Windows)));
                shr.Add(new XAttribute("SystemFolder", Environment.GetFolderPath(Environment.SpecialFolder.System) ));
                shr.Add(new XAttribute("WindowsVersion", "10.0.14971.0"));
                shr.Add(new XAttribute("SequencingStation", Environment.GetEnvironmentVariable("Computername") ));
                // Unset variables concatenate as empty text here, so the value is at least the
                // bare backslash.
                shr.Add(new XAttribute("SequencerUser", Environment.GetEnvironmentVariable("UserDomain") + "\\" + Environment.GetEnvironmentVariable("UserName")));
                shr.Add(new XAttribute("SequencerVersion", "10.0.14971.1000"));
                shr.Add(new XAttribute("PackageVersion", NewPackageVersionGuid));
                // The "s" format has no zone suffix, so the time is converted to UTC first and a
                // literal Z is appended. ToUniversalTime treats a Timestamp of unspecified kind as
                // local.
                shr.Add(new XAttribute("Time", Timestamp.ToUniversalTime().ToString("s") + "Z"));
                retMsg += "\n\tNew record created.";
                // The record becomes the root's last child, so records pile up in the order the
                // calls are made.
                hdoc.Root.Add(shr);
                retMsg += "\n\tNew Record Added.";
                // Save the file
                hdoc.Save(Filename);
                retMsg += "\n\tFile updated";


            }
            catch (Exception e)
            {
                RepackageAppv.DumpToEventlog(1, "HIstory Add Recordexception: " + e.Message, 1);
                // The message keeps the steps that finished before the failure, which shows how
                // far the update got.
                retMsg +=  "\n\tERROR " + e.Message;
            }
            return retMsg;
        }
    }
}
