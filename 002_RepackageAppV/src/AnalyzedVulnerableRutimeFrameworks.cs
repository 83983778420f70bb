/*
 * Wraps side-by-side assemblies from a manifest, each with a known-vulnerability flag and the
 * versions that fix it, and summarizes a list of them. The enabled and removed states live on the
 * underlying assembly, so changing them through a wrapper changes the manifest object itself.
 * Every count is recomputed from the list on each read, so it reflects such changes at once.
 */
using System;
using System.Collections.Generic;
using AppVManifestClasses;
using System.Windows;
using System.Windows.Controls;

namespace RepackageAppV
{
    public class AnalyzedVCRuntime
    {
        public CT_SxSAssembly SxsAssembly;
        /// <summary>
        /// Needs SxsAssembly to be set; only IsEnabled guards against a null assembly.
        /// </summary>
        public string Version { get { return SxsAssembly.Version; } }
        public bool KnownVulnerability;
        /// <summary>
        /// With no assembly the getter reports false and the setter does nothing, so the value
        /// cannot be held here alone.
        /// </summary>
        public bool IsEnabled{ 
            get{ 
                if(SxsAssembly!= null)
                return SxsAssembly.UIEditing_IsEnabled;
                return false;
            }
            set { 
                if(SxsAssembly!= null)
                    SxsAssembly.UIEditing_IsEnabled = value;
            } 
        }
        /// <summary>
        /// Reads and writes straight through to the assembly, so it also requires one to be
        /// present.
        /// </summary>
        public bool WasRemoved { get { return SxsAssembly.WasRemoved; } set { SxsAssembly.WasRemoved = value; } }
        /// <summary>
        /// Empty by default; the constructor overwrites it with the caller's value.
        /// </summary>
        public string FixedVersions = "";
        public AnalyzedVCRuntime(CT_SxSAssembly ass, bool knownvulnerability, string fixedversions)
        {
            SxsAssembly = ass;
            KnownVulnerability = knownvulnerability;
            FixedVersions = fixedversions;

        }
    }
    public class AnalyzedVCRuntimes
    {
        private List<AnalyzedVCRuntime> _Items = new List<AnalyzedVCRuntime>();
        public List<AnalyzedVCRuntime> Items { get { return _Items; } }
        public bool HaveAny
        {
            get
            {
                if (Count > 0)
                    return true;
                return false;
            }
        }
        public int Count { get { return _Items.Count; } }

        /// <summary>
        /// Each item is either removed or not, so CountNotRemoved plus CountRemoved always equals
        /// Count.
        /// </summary>
        public int CountNotRemoved
        {
            get
            {
                int r = 0;
                foreach (AnalyzedVCRuntime xsxass in _Items)
                {
                    if (xsxass.WasRemoved == false)
                        r++;
                }
                return r;
            }
        }
        public int CountRemoved
        {
            get
            {
                int r = 0;
                foreach (AnalyzedVCRuntime xsxass in _Items)
                {
                    if (xsxass.WasRemoved)
                        r++;
                }
                return r;
            }
        }
        public int EnabledCount
        {
            get
            {
                int r = 0;
                foreach (AnalyzedVCRuntime xsxass in _Items)
                {
                    if (xsxass.IsEnabled)
                        r++;
                }
                return r;
            }
        }
        public int Insecurecount
        {
            get
            {
                int r = 0;
                foreach (AnalyzedVCRuntime xsxass in _Items)
                {
                    if (xsxass.KnownVulnerability)
                        r++;
                }
                return r;
            }
        }
        /// <summary>
        /// Counts vulnerable assemblies still in the package. Example: three flagged items, one of
        /// them removed, give Insecurecount 3 and InsecureRemainingCount 2.
        /// </summary>
        public int InsecureRemainingCount
        {
            get
            {
                int r = 0;
                foreach (AnalyzedVCRuntime xsxass in _Items)
                {
                    if (xsxass.KnownVulnerability && xsxass.WasRemoved == false)
                        r++;
                }
                return r;
            }

        }
        /// <summary>
        /// Uses the enabled state rather than removal, so a removed item that is still enabled
        /// counts here but not in InsecureRemainingCount.
        /// </summary>
        public int EnabledAndInsecureCount
        {
            get
            {
                int r = 0;
                foreach (AnalyzedVCRuntime xsxass in _Items)
                {
                    if (xsxass.IsEnabled && xsxass.KnownVulnerability)
                        r++;
                }
                return r;
            }

        }



        public AnalyzedVCRuntimes()
        {
        }

    }
}
