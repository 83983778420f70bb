/*
 * Scans the virtual registry's machine and per-user Classes roots for shell verbs that name an
 * ExplorerCommandHandler, and records each verb whose handler class is not backed by a matching
 * shell extension in the package manifest. DoAnalyze clears earlier results, walks type keys,
 * their shell subkeys and each verb's values, then looks under the same root's CLSID key for the
 * handler's class and compares it with the class ids of the manifest extensions. Each result keeps
 * the type key, verb name, class id and any matched CLSID key or manifest extension.
 */
using System;
using System.Collections.Generic;

namespace RepackageAppV
{
    public class Analyzed_ShexInShellClothing
    {
        public VRegKey ftaKey { get; set; }
        /// <summary>
        /// Derived from ftaKey, so it is null until the type key has been assigned.
        /// </summary>
        public string fta
        {
            get
            {
                if (ftaKey != null)
                    return ftaKey.KeyName;
                return null;
            }
        }
        public string Name { get; set; }
        public string ShexComClsid { get; set; }
        public VRegKey ShexComClsidKey { get; set; }
        public IAPP.IAPP_ShellExtension ManifestShellExtension { get; set; }

    }
    public class AnalyzedShexInShellClothing
    {
        public List<Analyzed_ShexInShellClothing> Keys_ShexContextMenuMissingList { get { return _Keys_ShexContextMenuMissingList; } }
        private List<Analyzed_ShexInShellClothing> _Keys_ShexContextMenuMissingList = new List<Analyzed_ShexInShellClothing>();
        public AnalyzedShexInShellClothing()
        {
            Clear();
        }
        public void Clear()
        {
            _Keys_ShexContextMenuMissingList.Clear();
        }
        public void DoAnalyze(VRegClass vreg, IAPP.IAPP_ShellExtensions shexs)
        {
            Clear();
            // Both hives are searched; a root absent from the package is skipped through the null
            // check below.
            List<string> roots = new List<string> { "Registry\\MACHINE\\Software\\Classes", "Registry\\USER\\[{AppVCurrentUserSID}]_Classes" };
            foreach (string item in roots)
            {
                VRegKey foundroot = vreg.FindKey(item);
                if (foundroot != null)
                {
                    foreach (VRegKey types in foundroot.SubKeys)
                    {
                        foreach (VRegKey st in types.SubKeys)
                        {
                            // The key name is compared case-insensitively, so Shell and SHELL also
                            // match, while the value name below is compared case-sensitively.
                            if (st.KeyName.ToLower().Equals("shell"))
                            {
                                foreach (VRegKey action in st.SubKeys)
                                {
                                    foreach (VRegItem ti in action.SubItems)
                                    {
                                        if (ti.Name.Equals("ExplorerCommandHandler"))
                                        {
                                            // An entry is added unless the CLSID key is found
                                            // under this root and a manifest extension with the
                                            // same class id also exists.
                                            bool status_shouldadd = true;
                                            Analyzed_ShexInShellClothing newi = new Analyzed_ShexInShellClothing
                                            {
                                                ftaKey = types,
                                                ShexComClsid = ti.GetSzValue,
                                                Name = action.KeyName
                                            };
                                            // The class lookup stays inside the root that held the
                                            // verb, so a machine verb is never matched against a
                                            // per-user CLSID key. Key names are compared exactly
                                            // with the value, so a different case or brace form
                                            // means no match and the entry is reported.
                                            foreach (VRegKey clsidStuff in foundroot.SubKeys)
                                            {
                                                if (clsidStuff.KeyName.ToUpper().Equals("CLSID"))
                                                {
                                                    foreach (VRegKey clsidStuff_ in clsidStuff.SubKeys)
                                                    {
                                                        if (clsidStuff_.KeyName.Equals(ti.GetSzValue))
                                                        {
                                                            newi.ShexComClsidKey = clsidStuff_;
                                                            //see if .appv has it
                                                            if (shexs == null)
                                                                break;
                                                            foreach (RepackageAppV.IAPP.IAPP_ShellExtension appv_shex in shexs.Items)
                                                            {
                                                                // Each link of the chain is checked for null, so
                                                                // manifest extensions without a handler class id are
                                                                // skipped rather than throwing.
                                                                if (appv_shex.CtItem != null && appv_shex.CtItem.Registration != null && 
                                                                    appv_shex.CtItem.Registration.ShellExtensionHandler != null && 
                                                                    appv_shex.CtItem.Registration.ShellExtensionHandler.ClassId != null &&
                                                                    appv_shex.CtItem.Registration.ShellExtensionHandler.ClassId.Equals(newi.ShexComClsid))
                                                                {
                                                                    newi.ManifestShellExtension = appv_shex;
                                                                    status_shouldadd = false;
                                                                    break;
                                                                }
                                                            }
                                                            // Only the first CLSID key whose name matches is
                                                            // considered.
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Example: a type key whose shell\open verb names a
                                            // class with no CLSID key under that root is listed
                                            // with ShexComClsidKey and ManifestShellExtension both
                                            // null.
                                            if (status_shouldadd)
                                            { 
                                                Keys_ShexContextMenuMissingList.Add(newi);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
    }
}
