/*
 * Scans a virtual registry for keys at fixed locations used by Office add-ins, browser extensions,
 * Windows Installer and ODBC, and keeps the keys that a per-key check accepts in one list per
 * category. DoAnalyze is the entry point. It builds fresh Look4Key lookup lists and empties the
 * result lists. Then, for each category, it looks up every path with FindKey; when a key exists
 * and AnalyzeFoundKey on that Look4Key returns true, it passes the Look4Key to
 * AddKeyToContainerList. That helper wraps the Look4Key in an Analyzed_KAF_RegKey, unless the
 * category list already holds an entry with the same detected full key path. The public properties
 * expose the same list objects that the analysis fills, and CountPotential adds up the four key
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace RepackageAppV
{
    // here we store the unmodified paths.
    // and still don't know, if that is a potential or a config type.
    public class AnalyzedKeysAndFolders
    {
        /// <summary>
        /// Each property returns the live private list, not a copy. A caller that keeps the
        /// reference sees it emptied and refilled by a later DoAnalyze, and anything the caller
        /// adds or removes changes the stored results and CountPotential.
        /// </summary>
        public List<Analyzed_KAF_RegKey> Keys_Office { get { return _Keys_Office; } }   
        /// <summary>
        /// Filled only from the browser lookup paths: Adobe, Macromedia, mozilla, MozillaPlugin,
        /// Netscape, and the Internet Explorer and Explorer extension keys, in both hives and both
        /// registry views.
        /// </summary>
        public List<Analyzed_KAF_RegKey> Keys_Browsers { get { return _Keys_Browsers; } }
        /// <summary>
        /// Filled only from the Classes\Installer Assemblies and Components keys of the machine and
        /// current-user hives.
        /// </summary>
        public List<Analyzed_KAF_RegKey> Keys_Installers { get { return _Keys_Installers; } }
        /// <summary>
        /// Filled only from the ODBC root, the ODBC.INI and ODBCINST.INI keys and their listed
        /// subkeys, in the native and Wow6432Node views of both hives.
        /// </summary>
        public List<Analyzed_KAF_RegKey> Keys_ODBC { get { return _Keys_ODBC; } }
        /// <summary>
        /// Folder results. CountPotential leaves this list out, and ClearResults resets it together
        /// with the key lists.
        /// </summary>
        public List<Analyzed_KAF_Folder> Folders { get { return _Folders; } }

        /// <summary>
        /// Total number of accepted registry keys across the four categories. For example, 3
        /// Office, 0 browser, 2 installer and 1 ODBC key give 6. Folders are not counted.
        /// </summary>
        public int CountPotential
        {
            // Computed on every read rather than cached, so the value follows any change made to
            // the lists through the properties.
            get
            {
                // Duplicates are removed only within a single category list, so this is a plain
                // sum of the per-category counts.
                return 
                    _Keys_Office.Count +
                    _Keys_Browsers.Count +
                    _Keys_Installers.Count +
                    _Keys_ODBC.Count;
            }
        }

        /// <summary>
        /// The backing lists are created once per instance, never reassigned, and only cleared.
        /// This is why references returned by the properties stay valid across analyses.
        /// </summary>
        private List<Analyzed_KAF_RegKey> _Keys_Office = new List<Analyzed_KAF_RegKey>();
        private List<Analyzed_KAF_RegKey> _Keys_Browsers = new List<Analyzed_KAF_RegKey>();
        private List<Analyzed_KAF_RegKey> _Keys_Installers = new List<Analyzed_KAF_RegKey>();
        private List<Analyzed_KAF_RegKey> _Keys_ODBC = new List<Analyzed_KAF_RegKey>();
        private List<Analyzed_KAF_Folder> _Folders = new List<Analyzed_KAF_Folder>();

        // types in MSIX config:
        // Office category
        // Browser extensions category
        // Installer dependency category
        // ODBC category

        public AnalyzedKeysAndFolders()
        {
            // Every instance therefore starts with all five result lists empty, so the properties
            // and CountPotential (which returns 0) can be used before DoAnalyze is ever called.
            ClearResults();
        }

        /// <summary>
        /// Empties all five result lists in place with List.Clear and keeps the same list objects,
        /// which the properties continue to return.
        /// </summary>
        private void ClearResults()
        {
            _Keys_Office.Clear();
            _Keys_Browsers.Clear();
            _Keys_Installers.Clear();
            _Keys_ODBC.Clear();
            // The folder list is reset as well, so that every result list reflects only the most
            // recent analysis.
            _Folders.Clear();
        }

        /// <summary>
        /// Runs one full analysis of vreg. Every call builds new Look4Key objects, so any state a
        /// Look4Key picks up in AnalyzeFoundKey belongs only to this call. Paths are written in the
        /// virtual registry's own form, starting with Registry\Machine or
        /// Registry\User\[{AppVCurrentUserSID}], and most entries are repeated under
        /// Software\Wow6432Node, the 32-bit registry view on 64-bit Windows. Parent and child keys
        /// are listed as separate entries, such as ...\Office and ...\Office\Addins\Word, and each
        /// is looked up and judged on its own. Office and ODBC entries pass true as the third
        /// Look4Key flag; browser and installer entries pass false.
        /// </summary>
        public void DoAnalyze(VRegClass vreg, FileSystemMetaData fs)
        {
            //// Finding detected keys ////////////////////////////////////////////////////////////

            // OFFICE KEYS
            List<Look4Key> keysOffice = new List<Look4Key>
            {
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office\Addins", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office\Addins\Word", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office\Addins\Excel", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office\Addins\PowerPoint", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office\Addins\InfoPath", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office\Addins\Outlook", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office\Addins\Visio", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Office\Addins\Project", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins\Word", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins\Excel", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins\PowerPoint", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins\InfoPath", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins\Outlook", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins\Visio", true, true, true),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Office\Addins\Project", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Office", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Office\Addins", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Microsoft\Office\Addins\Word",    true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Microsoft\Office\Addins\Excel",   true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Microsoft\Office\Addins\PowerPoint", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Microsoft\Office\Addins\InfoPath", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Microsoft\Office\Addins\Outlook", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Microsoft\Office\Addins\Visio", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Microsoft\Office\Addins\Project", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Office", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Office\Addins", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Wow6432Node\Microsoft\Office\Addins\Word", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Wow6432Node\Microsoft\Office\Addins\Excel", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Wow6432Node\Microsoft\Office\Addins\PowerPoint", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Wow6432Node\Microsoft\Office\Addins\InfoPath", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Wow6432Node\Microsoft\Office\Addins\Outlook", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Wow6432Node\Microsoft\Office\Addins\Visio", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\\Software\Wow6432Node\Microsoft\Office\Addins\Project", true, true, true),
            };
            List<string> keysOfficeFullpathOnly = new List<string>
            {
                @"Registry\Machine\Software\Microsoft\Office",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Office",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Office",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Office"
            };

            List<string> OfficeSubKeys = new List<string>
            {
                "Word", "Excel", "PowerPoint", "InfoPath", "Outlook", "Visio", "Project"
            };

            // BROWSER KEYS
            List<Look4Key> keysBrowsers = new List<Look4Key>
            {
                new Look4Key(@"Registry\Machine\Software\Adobe", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Macromedia", true, true, false),
                new Look4Key(@"Registry\Machine\Software\mozilla", true, true, false),
                new Look4Key(@"Registry\Machine\Software\mozilla\Firefox", true, true, false),
                new Look4Key(@"Registry\Machine\Software\MozillaPlugin", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Netscape", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Internet Explorer\ActiveX Setup\Installed Components", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Internet Explorer\Extensions", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Internet Explorer\Explorer Bars", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Internet Explorer\MenuExt", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Internet Explorer\NavigatorPluginsList", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Windows\CurrentVersion\Explorer\Ext\Settings", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Microsoft\Windows\CurrentVersion\Explorer\Ext\Stats", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Adobe", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Macromedia", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\mozilla", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\mozilla\Firefox", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\MozillaPlugin", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Netscape", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\ActiveX Setup\Installed Components", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\Extensions", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\Explorer Bars", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\MenuExt", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\NavigatorPluginsList", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Ext\Settings", true, true, false),
                new Look4Key(@"Registry\Machine\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Ext\Stats", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Adobe", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Macromedia", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\mozilla", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\mozilla\Firefox", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\MozillaPlugin", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Netscape", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\ActiveX Setup\Installed Components", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\Extensions", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\Explorer Bars", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\MenuExt", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\NavigatorPluginsList", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Windows\CurrentVersion\Explorer\Ext\Settings", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Windows\CurrentVersion\Explorer\Ext\Stats", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Adobe", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Macromedia", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\mozilla", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\mozilla\Firefox", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\MozillaPlugin", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Netscape", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\ActiveX Setup\Installed Components", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\Extensions", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\Explorer Bars", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\MenuExt", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\NavigatorPluginsList", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Ext\Settings", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Ext\Stats", true, true, false),
            };

            List<string> keysBrowsersFullpathOnly = new List<string>
            {
                @"Registry\Machine\Software\Adobe",
                @"Registry\Machine\Software\Macromedia",
                @"Registry\Machine\Software\mozilla\Firefox",
                @"Registry\Machine\Software\MozillaPlugin",
                @"Registry\Machine\Software\Netscape",
                @"Registry\Machine\Software\Microsoft\Internet Explorer\ActiveX Setup\Installed Components",
                @"Registry\Machine\Software\Microsoft\Internet Explorer\Extensions",
                @"Registry\Machine\Software\Microsoft\Internet Explorer\Explorer Bars",
                @"Registry\Machine\Software\Microsoft\Internet Explorer\MenuExt",
                @"Registry\Machine\Software\Microsoft\Internet Explorer\NavigatorPluginsList",
                @"Registry\Machine\Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
                @"Registry\Machine\Software\Microsoft\Windows\CurrentVersion\Explorer\Ext\Settings",
                @"Registry\Machine\Software\Microsoft\Windows\CurrentVersion\Explorer\Ext\Stats",
                @"Registry\Machine\Software\Wow6432Node\Adobe",
                @"Registry\Machine\Software\Wow6432Node\Macromedia",
                @"Registry\Machine\Software\Wow6432Node\mozilla\Firefox",
                @"Registry\Machine\Software\Wow6432Node\MozillaPlugin",
                @"Registry\Machine\Software\Wow6432Node\Netscape",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\ActiveX Setup\Installed Components",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\Extensions",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\Explorer Bars",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\MenuExt",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Internet Explorer\NavigatorPluginsList",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Ext\Settings",
                @"Registry\Machine\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Ext\Stats",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Adobe",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Macromedia",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\mozilla\Firefox",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\MozillaPlugin",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Netscape",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\ActiveX Setup\Installed Components",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\Extensions",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\Explorer Bars",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\MenuExt",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Internet Explorer\NavigatorPluginsList",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Windows\CurrentVersion\Explorer\Ext\Settings",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Microsoft\Windows\CurrentVersion\Explorer\Ext\Stats",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Adobe",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Macromedia",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\mozilla\Firefox",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\MozillaPlugin",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Netscape",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\ActiveX Setup\Installed Components",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\Extensions",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\Explorer Bars",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\MenuExt",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Internet Explorer\NavigatorPluginsList",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Ext\Settings",
                @"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Ext\Stats",
            };

            // Installer entries cover only the SOFTWARE\Classes\Installer Assemblies and
            // Components keys of each hive. Unlike the other categories, this one has no
            // Wow6432Node variant.
            List<Look4Key> keysInstallers = new List<Look4Key>
            {
                new Look4Key(@"Registry\Machine\SOFTWARE\Classes\Installer\Assemblies", true, true, false),
                new Look4Key(@"Registry\Machine\SOFTWARE\Classes\Installer\Components", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\SOFTWARE\Classes\Installer\Assemblies", true, true, false),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\SOFTWARE\Classes\Installer\Components", true, true, false),
            };
            List<string> keysInstallersFullpathOnly = new List<string>
            {
                @"Registry\Machine\SOFTWARE\Classes\Installer\Assemblies", @"Registry\Machine\SOFTWARE\Classes\Installer\Components",
                @"Registry\User\[{AppVCurrentUserSID}]\SOFTWARE\Classes\Installer\Assemblies", @"Registry\User\[{AppVCurrentUserSID}]\SOFTWARE\Classes\Installer\Components"
            };

            // ODBC entries cover the ODBC root, ODBC.INI, ODBCINST.INI and their listed subkeys in
            // four places: machine, machine Wow6432Node, current user and current user
            // Wow6432Node. A path listed more than once is simply looked up again.
            // AddKeyToContainerList keeps at most one result for a given detected full key path,
            // so a repeat that detects the same key adds nothing.
            List<Look4Key> keysODBC = new List<Look4Key>
            {
                new Look4Key(@"Registry\MACHINE\Software\ODBC", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBC.INI", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBC.INI\ODBC", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBC.INI\ODBC Data Sources", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBC.INI\Data Source Specification", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBC.INI", true, true, true),

                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBCINST.INI", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBCINST.INI\ODBC Core", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBCINST.INI\ODBC Drivers", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBCINST.INI\Driver Specification", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBCINST.INI\Default Driver", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBCINST.INI\ODBC Translators", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\ODBC\ODBCINST.INI\Translator Specification", true, true, true),

                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBC.INI", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBC.INI\ODBC", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBC.INI\ODBC Data Sources", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBC.INI\Data Source Specification", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBC.INI", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBCINST.INI", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBCINST.INI\ODBC Core", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBCINST.INI\ODBC Drivers", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBCINST.INI\Driver Specification", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBCINST.INI\Default Driver", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBCINST.INI\ODBC Translators", true, true, true),
                new Look4Key(@"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBCINST.INI\Translator Specification", true, true, true),

                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBC.INI", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBC.INI\ODBC", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBC.INI\ODBC Data Sources", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBC.INI\Data Source Specification", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBC.INI", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBCINST.INI", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBCINST.INI\ODBC Core", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBCINST.INI\ODBC Drivers", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBCINST.INI\Driver Specification", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBCINST.INI\Default Driver", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBCINST.INI\ODBC Translators", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\ODBC\ODBCINST.INI\Translator Specification", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBC.INI", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBC.INI\ODBC", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBC.INI\ODBC Data Sources", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBC.INI\Data Source Specification", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBC.INI", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBCINST.INI", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBCINST.INI\ODBC Core", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBCINST.INI\ODBC Drivers", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBCINST.INI\Driver Specification", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBCINST.INI\Default Driver", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBCINST.INI\ODBC Translators", true, true, true),
                new Look4Key(@"Registry\User\[{AppVCurrentUserSID}]\Software\Wow6432Node\ODBC\ODBCINST.INI\Translator Specification", true, true, true),
            };

            List<string> keysODBCfullpathOnly = new List<string>
            {
                @"Registry\MACHINE\Software\ODBC", @"Registry\MACHINE\Software\ODBC\ODBC.INI", @"Registry\MACHINE\Software\ODBC\ODBCINST.INI",
                @"Registry\MACHINE\Software\Wow6432Node\ODBC", @"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBC.INI", @"Registry\MACHINE\Software\Wow6432Node\ODBC\ODBCINST.INI",
                @"Registry\User\Software\ODBC", @"Registry\User\Software\ODBC\ODBC.INI", @"Registry\User\Software\ODBC\ODBCINST.INI",
                @"Registry\User\Software\Wow6432Node\ODBC", @"Registry\User\Software\Wow6432Node\ODBC\ODBC.INI", @"Registry\User\Software\Wow6432Node\ODBC\ODBCINST.INI"
            };

            List<string> ODBCSubKeys = new List<string>
            {
                "ODBC", "ODBC Data Sources", "Data Source Specification", "Default", "ODBC Core", "ODBC Drivers", "Driver Specification", "Default Driver",
                "ODBC Translators", "Translator Specification"
            };

            List<string> OfficeFilesPartOfFoundKeys = new List<string>();

            // Clearing happens here, after the lookup lists are built and before any scan, so
            // results from an earlier call never mix with this one. If FindKey or AnalyzeFoundKey
            // throws partway through, the exception leaves this method and the lists hold only
            // what this call had added so far.
            ClearResults();

            // Go through each key in the list, find it and ask it for if it is a potential addin
            foreach (var determine_key in keysOffice)
            {
                // FindKey receives the lookup path exactly as written in the list above.
                VRegKey found = vreg.FindKey(determine_key.FullPath);
                // A null result means the virtual registry has no key at that path, and the entry
                // is skipped without touching any result list.
                if (found != null)
                {
                    // process found key
                    if (determine_key.AnalyzeFoundKey(found))
                    {
                        // Only Look4Key objects whose AnalyzeFoundKey returned true reach the
                        // container. The object passed is the lookup entry itself, which the
                        // stored result keeps as Found4Key.
                        AddKeyToContainerList(_Keys_Office, determine_key);
                    }
                }
            }

            // Go through each key in the list, find it and ask it for if it is a potential addin
            foreach (var determine_key in keysBrowsers)
            {
                // Uses the same lookup-then-check sequence as the Office scan; accepted keys go to
                // the browser list.
                VRegKey found = vreg.FindKey(determine_key.FullPath);
                // A missing browser key is skipped, exactly as in the Office scan.
                if (found != null)
                {
                    // process found key
                    if (determine_key.AnalyzeFoundKey(found))
                    {
                        // The deduplication here applies only within the browser list, so it does
                        // not compare against keys accepted in the Office list.
                        AddKeyToContainerList(_Keys_Browsers, determine_key);
                    }
                }
            }

            // Go through each key in the list, find it and ask it for if it is a potential addin
            foreach (var determine_key in keysInstallers)
            {
                // Same sequence again for the installer paths; with no Wow6432Node entries, at
                // most four lookups happen here.
                VRegKey found = vreg.FindKey(determine_key.FullPath);
                // Skips installer paths that FindKey does not resolve.
                if (found != null)
                {
                    // process found key
                    if (determine_key.AnalyzeFoundKey(found))
                    {
                        // Accepted installer keys are added to their own list and are deduplicated
                        // only against that list.
                        AddKeyToContainerList(_Keys_Installers, determine_key);
                    }
                }
            }

            // Go through each key in the list, find it and ask it for if it is a potential addin
            foreach (var determine_key in keysODBC)
            {
                // ODBC is scanned last. The order of categories does not change the results,
                // because each scan writes only to its own list.
                VRegKey found = vreg.FindKey(determine_key.FullPath);
                // Skips ODBC paths that FindKey does not resolve, including the repeated ones.
                if (found != null)
                {
                    // process found key
                    if (determine_key.AnalyzeFoundKey(found))
                    {
                        // When several ODBC entries detect the same full key path, only the first
                        // one accepted is stored.
                        AddKeyToContainerList(_Keys_ODBC, determine_key);
                    }
                }
            }
        }

        /// <summary>
        /// Adds found to keys, wrapped in a new Analyzed_KAF_RegKey, unless an entry with the same
        /// DetectedKey.FullKeyPath is already there. The check is a linear scan, so the cost of
        /// each call grows with the number of keys already accepted in that category. The method
        /// reads found.DetectedKey, and in this class it is called only after AnalyzeFoundKey has
        /// returned true for that Look4Key.
        /// </summary>
        private void AddKeyToContainerList(List<Analyzed_KAF_RegKey> keys, Look4Key found)
        {
            // a container may not contain multiple instances of one same registry key.
            foreach (Analyzed_KAF_RegKey k in keys)
            {
                // Matching uses the detected key's full path, not the lookup path, so two lookup
                // entries are merged only when they end up at the same detected key. Equals is
                // called on the two FullKeyPath values as they stand; for strings this is an
                // exact, case-sensitive match, so paths that differ only in letter case would both
                // be kept.
                if (k.Found4Key.DetectedKey.FullKeyPath.Equals(found.DetectedKey.FullKeyPath)) 
                    return;
            }
            // now add.
            Analyzed_KAF_RegKey p = new Analyzed_KAF_RegKey(found);
            // The first accepted Look4Key for a given detected path is kept, and later ones are
            // dropped by the early return above. The list order therefore follows the order of the
            // lookup list.
            keys.Add(p);
        }
    }
}
