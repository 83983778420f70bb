/*
 * Finds Office add-in registrations in the virtual registry. DoAnalyze checks four Office roots
 * (machine and per-user, each native and under Wow6432Node), then each root's Addins key, and
 * below that a fixed set of Office application keys. Every key found on the way is recorded once
 * as a container with its override flag. Every named value under an application key becomes an
 * item tagged Office plus the application name. Both lists are rebuilt on each call.
 */
using System;
using System.Collections.Generic;

namespace RepackageAppV
{
    public class Analyzed_PluginItem
    {
            public string Component { get; set; }
            public string SubComponent { get; set; }
            public string Item { get; set; }
    }

    public class Analyzed_PluginContainer
    {
            public string Path { get; set; }
            public bool IsOverride { get; set; }
    }
    public class AnalyzedPlugins
    {
        private List<Analyzed_PluginItem> _Items = new List<Analyzed_PluginItem>();
        private List<Analyzed_PluginContainer> _Containers = new List<Analyzed_PluginContainer>();
        public List<Analyzed_PluginItem> Items { get { return _Items; } }
        public List<Analyzed_PluginContainer> Containers { get { return _Containers; } }
        public AnalyzedPlugins()
        {
            _Items.Clear();
            _Containers.Clear();
        }
        public void DoAnalyze(VRegClass vreg)
        {
            List<string> roots = new List<string>
            {
                "Registry\\Machine\\Software\\Microsoft\\Office",
                "Registry\\Machine\\Software\\Wow6432Node\\Microsoft\\Office",
                "Registry\\User\\[{AppVCurrentUserSID}]\\Software\\Microsoft\\Office",
                "Registry\\User\\[{AppVCurrentUserSID}]\\Software\\Wow6432Node\\Microsoft\\Office"
            };
            // Looked up per root through FindSubkey, so the matching rules are those of VRegKey.
            string Addins = "Addins";
            // Only these application keys are read; add-ins under any other application key are
            // not reported.
            List<string> Components = new List<string>() { "Word", "Excel", "PowerPoint", "InfoPath", "Outlook", "Visio", "Project" };
            // Reset first so that a second run does not append to the earlier results.
            _Items.Clear();
            _Containers.Clear();
            foreach (string root in roots)
            {
                VRegKey foundroot = vreg.FindKey(root);
                if (foundroot != null)
                {
                    // The root itself is recorded even if it holds no add-ins, so Containers can
                    // list keys that produce no items.
                    AddKeyToContainerList(foundroot);
                    VRegKey foundaddins = foundroot.FindSubkey(Addins);
                    if (foundaddins != null)
                    {
                        AddKeyToContainerList(foundaddins);
                        foreach (string component in Components)
                        {
                            VRegKey foundcomponent = foundaddins.FindSubkey(component);
                            if (foundcomponent != null)
                            {
                                AddKeyToContainerList(foundcomponent);
                                foreach(VRegItem foundItem in foundcomponent.SubItems)
                                {
                                    // Values named "" or "@" are skipped, so unnamed default
                                    // entries are not reported as add-ins.
                                    if(!foundItem.Name.Equals("")&&
                                        (!foundItem.Name.Equals("@")))
                                    { 
                                        // Items are not deduplicated, so the same value name under
                                        // a native and a Wow6432Node key gives two items. Example:
                                        // value X under Office\Addins\Excel becomes Component
                                        // Office, SubComponent Excel, Item X.
                                        AddItemToItemList("Office", component, foundItem.Name);
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Full paths are compared exactly, so a key reached from two roots or steps is stored
        /// once, but paths differing only in case are stored twice.
        /// </summary>
        private void AddKeyToContainerList(VRegKey found)
        {
            foreach (Analyzed_PluginContainer appc in _Containers)
                if (appc.Path.Equals(found.FullKeyPath))
                {
                    return; //already in list
                }
            Analyzed_PluginContainer newappc = new Analyzed_PluginContainer();
            newappc.Path = found.FullKeyPath;
            newappc.IsOverride = found.IsOverride;
            _Containers.Add(newappc);
        }
        private void AddItemToItemList(string component, string subcomponent, string name)
        {
            Analyzed_PluginItem newappi = new Analyzed_PluginItem();
            newappi.Component = component;
            newappi.SubComponent = subcomponent;
            newappi.Item = name;
            _Items.Add(newappi);
        }


    }
}
