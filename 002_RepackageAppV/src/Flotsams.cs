/*
 * Holds registry keys and values picked out for removal, each wrapped with its own FixApplied
 * flag, plus a FixesApplied flag for the whole set. CountRemainingItems combines the two: the
 * set-wide flag makes it zero, and otherwise it counts the entries whose own flag is still false.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace RepackageAppV
{
    public class Analyzed_RegistryFlotsamKey
    {
        public VRegKey key;
        public bool FixApplied;
        public Analyzed_RegistryFlotsamKey(VRegKey Key)
        {
            key = Key;
            FixApplied = false;
        }
        /// <summary>
        /// Returns zero when no key is wrapped, rather than failing.
        /// </summary>
        public int TotalSubKeysAndItems()
        {
            if (key != null)
                return key.TotalSubKeysAndItems();
            return 0;
        }
    }
    public class Analyzed_RegistryFlotsamItem
    {
        public VRegItem item;
        public bool FixApplied;
        public Analyzed_RegistryFlotsamItem(VRegItem Item)
        {
            item = Item;
            FixApplied = false;
        }
    }
    public class Analyzed_RegistryFlotsam
    {
        public bool FixesApplied;
        public List<Analyzed_RegistryFlotsamKey> KeysForRemoval = new List<Analyzed_RegistryFlotsamKey>();
        public List<Analyzed_RegistryFlotsamItem> ItemsForRemoval = new List<Analyzed_RegistryFlotsamItem>();
        public Analyzed_RegistryFlotsam()
        {
        }
        
        public int CountTotalItems  { get  { return KeysForRemoval.Count + ItemsForRemoval.Count; } }
        public int CountRemainingItems 
        {
            get 
            { 
                int c = 0;
                // Example: three keys and two values with one key fixed give 4, but 0 once
                // FixesApplied is set, whatever the per-entry flags say.
                if (FixesApplied)
                    return 0; //fixes were applied from context menu, not from within each flotsam item's page
                foreach (Analyzed_RegistryFlotsamKey rfk in KeysForRemoval)
                {
                    if (rfk.FixApplied == false)
                        c++;
                }
                foreach (Analyzed_RegistryFlotsamItem rfi in ItemsForRemoval)
                {
                    if (rfi.FixApplied == false)
                        c++;
                }
                return c; 
            } 
        }
        /// <summary>
        /// Resets the set-wide flag too, so a fresh analysis starts with every new entry counted as
        /// remaining.
        /// </summary>
        public void ClearResults()
        {
            KeysForRemoval.Clear();
            ItemsForRemoval.Clear();
            FixesApplied = false;
        }
    }
}
