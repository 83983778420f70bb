/*
 * Describes package parts of kinds reported as unsupported, such as drivers, event log formatters,
 * printers, scheduled tasks and WMI providers, and turns each into a one-line display string.
 * AnalyzedUnsupportedAPIs holds the list of findings. Its analysis entry point resets that list
 * and takes a background worker, progress figures, the package ingredients and the virtual
 * registry.
 */
using System.Collections.Generic;
using AppVManifestClasses;
using System.ComponentModel;
using RepackageAppV.IAPP;
using System.Windows;
using System.Windows.Controls;

namespace RepackageAppV
{
    public class AnalyzedUnsupportedAPI
    {
        public UnsupportedAPITypes UnsupportedAPIType;
        public string Reference;
        public string Details;
        /// <summary>
        /// Details is optional; a null or empty value leaves the display string without its
        /// trailing arrow part.
        /// </summary>
        public AnalyzedUnsupportedAPI(UnsupportedAPITypes type, string reference, string details = null)
        {
            this.UnsupportedAPIType = type;
            this.Reference = reference;
            this.Details = details;
        }
        public string Displayout
        {
            get
            {
                // Builds the prefix, kind label, reference and optional details in that order.
                // Example: a Scheduled_Task with reference T and details D reads "Unsupported
                // Scheduled Task: T --> D". Any type value not listed below adds no label, giving
                // "Unsupported T".
                string displayoutput = "Unsupported ";

                switch (UnsupportedAPIType)
                {

                    case UnsupportedAPITypes.Driver_File:
                        displayoutput += "Driver File: ";
                        break;
                    case UnsupportedAPITypes.Driver_Registration:
                        displayoutput += "Driver Registration: ";
                        break;
                    case UnsupportedAPITypes.Driver_Service:
                        displayoutput += "Driver Service: ";
                        break;
                    case UnsupportedAPITypes.EventLog_Formatter:
                        displayoutput += "Event Log Formatter: ";
                        break;
                    case UnsupportedAPITypes.Printer_Instance:
                        displayoutput += "Printer Instance: ";
                        break;
                    case UnsupportedAPITypes.Scheduled_Task:
                        displayoutput += "Scheduled Task: ";
                        break;
                    case UnsupportedAPITypes.WMI_COM:
                        displayoutput += "WMI Provider COM Implementation: ";
                        break;
                    case UnsupportedAPITypes.WMI_MOF:
                        displayoutput += "WMI Provider MOF File: ";
                        break;
                }

                displayoutput += Reference;
                if (Details != null && Details.Length > 0)
                    displayoutput += " --> " + Details;

                return displayoutput;
            }
        }
    }
    public class AnalyzedUnsupportedAPIs
    {
        private List<AnalyzedUnsupportedAPI> _UnsupportedAPis = new List<AnalyzedUnsupportedAPI>();
        public List<AnalyzedUnsupportedAPI> UnsupportedAPis { get { return _UnsupportedAPis; } }


        /// <summary>
        /// Clears earlier findings first, so a repeated run starts from an empty list instead of
        /// appending.
        /// </summary>
        public void Analyzed_UnsupportedAPIs(BackgroundWorker worker, double current, double delta_per, Ingredients ingredients, VRegClass vreg)
        {
            _UnsupportedAPis.Clear();
        }


    }
}
