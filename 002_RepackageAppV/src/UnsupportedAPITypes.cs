namespace RepackageAppV
{
    // Kinds of unsupported API found by the analysis (see AnalyzedUnsupportedAPI).
    public enum UnsupportedAPITypes
    {
        /// <summary>
        /// Members take implicit values from 0; reordering them changes any stored integers.
        /// </summary>
        Driver_File,
        Driver_Registration,
        Driver_Service,
        EventLog_Formatter,
        Printer_Instance,
        RunOnceTask,
        RunTask,
        Scheduled_Task,
        WMI_COM,
        WMI_MOF
    }
}
