/*
 * Holds one exclusion entry for a list view row: the exclusion text and an enabled flag, both set
 * by the constructor and editable later.
 */
namespace RepackageAppV
{
    /// <summary>
    /// Exclusion List for Listview
    /// </summary>
    public class ExclusionList4LV
    {
        public string Exclusion
        {
            get;
            set;
        }

        public bool Enabled
        {
            get;
            set;
        } = true;

        public ExclusionList4LV(bool enabled, string exclusion)
        {
            Exclusion = exclusion;
            Enabled = enabled;
        }
    }


}
