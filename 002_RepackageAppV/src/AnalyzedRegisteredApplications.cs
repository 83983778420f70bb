/*
 * Holds the result of comparing file type associations with the manifest's application
 * capabilities. It keeps a plain list of extensions and a list of those found registered. It also
 * keeps lists of those flagged as unregistered or for deletion, and each flagged entry carries its
 * own FixApplied flag. A registration count and a registrations flag are set from outside.
 */
using System.Collections.Generic;
using AppVManifestClasses;
using System.Windows;
using System.Windows.Controls;

namespace RepackageAppV
{
    public class UnregisteredFTA
    {
        public string Fta;
        /// <summary>
        /// Starts false and stays so until a fix for this association is recorded.
        /// </summary>
        public bool FixApplied = false;
        public UnregisteredFTA(string fta)
        {
            Fta = fta;
        }
    }
    public class DeletionFTA
    {
        public string Fta;
        public bool FixApplied = false;
        public DeletionFTA(string fta)
        {
            Fta = fta;
        }
    }
    public class AnalyzedRegisteredApplications
    {
        public bool HasRegistrations { get; set; }
        public CT_ApplicationCapabilities ManifestCapabilities { get; set; }
        public int RegisteredCount { get; set; }
        public List<string> Ftas { get { return _Ftas; } }
        public List<string> RegisteredFTAs { get { return _RegisteredFTAs; } }
        public List<UnregisteredFTA> UnRegisteredFTAs { get { return _UnRegisteredFTAs; } }
        public List<DeletionFTA> DeletionFTAs { get { return _DeletionFTAs; } }
        /// <summary>
        /// The backing list is created with the object and never null, so an empty list simply
        /// gives false.
        /// </summary>
        public bool AreThereUnRegisteredFTAs { get
            {
                return _UnRegisteredFTAs.Count != 0;
            } }
        public bool AreThereDeletionFTAs
        {
            get
            {
                return _DeletionFTAs.Count != 0;
            }
        }
        private List<string> _Ftas = new List<string>();
        private List<string> _RegisteredFTAs = new List<string>();
        private List<UnregisteredFTA> _UnRegisteredFTAs = new List<UnregisteredFTA>();
        private List<DeletionFTA> _DeletionFTAs = new List<DeletionFTA>();
        /// <summary>
        /// The lists start empty through their initializers; the constructor only resets the scalar
        /// state, leaving ManifestCapabilities null until assigned.
        /// </summary>
        public AnalyzedRegisteredApplications()
        {
            this.HasRegistrations = false;
            ManifestCapabilities = null;
            RegisteredCount = 0;
        }




    }
}
