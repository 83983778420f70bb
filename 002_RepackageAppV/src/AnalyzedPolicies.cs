/*
 * Holds registry values picked out as policy findings: each AnalyzedPolicy wraps one VRegItem, and
 * AnalyzedPolicies exposes a single list that callers fill directly.
 */
using System.Collections.Generic;
using AppVManifestClasses;

namespace RepackageAppV
{
    public class AnalyzedPolicy
    {
        public VRegItem vRegItem { get; }
        public AnalyzedPolicy(VRegItem item)
        {
            vRegItem = item;
        }
    }
    public class AnalyzedPolicies
    {
        public List<AnalyzedPolicy> analyzedpolicies { get { return _analyzedpolicies; } }
        private List<AnalyzedPolicy> _analyzedpolicies = new List<AnalyzedPolicy>();
        public AnalyzedPolicies() { }
    }
}
