using System.Collections.Generic;

namespace AppVManifestClasses
{
    //For a combo box, individual items must be of same class, but with an internal array of possible values.
    // This sets up the combo records (used with service start types)
    public class ComboBoxItem_ForServices_StartType
    {
        private List<ST_ServiceStartType> availableOptions = new List<ST_ServiceStartType>();

        public ST_ServiceStartType SelectedOption { get; set; }

        public List<ST_ServiceStartType> AvailableOptions
        {
            get { return availableOptions; }
        }


        /// <summary>
        /// Every item offers the same three start types in this fixed order. The starttype passed
        /// in is selected even when it is not one of the three.
        /// </summary>
        public ComboBoxItem_ForServices_StartType(ST_ServiceStartType starttype)
        {
            this.SelectedOption = starttype;
            this.availableOptions.Add(ST_ServiceStartType.Automatic);
            this.availableOptions.Add(ST_ServiceStartType.Manual);
            this.availableOptions.Add(ST_ServiceStartType.Disabled);

        }
    }
}
