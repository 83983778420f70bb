/*
 * Gives the severity and event ID numbers passed to DumpToEventlog many names, as enums and
 * constant classes in the RepackageAppV and AppVManifestClasses namespaces, so code written
 * against any of these names logs the same values. Members of different types that share a number
 * mean the same thing to the logger. Nothing here holds state or does work except the
 * EventLogEntryType overload, which converts the level and forwards it.
 */
using System.Diagnostics;

// Other names of the DumpToEventlog arguments used across the manifest classes.
// Severity (first argument): 1 = error, 2 = warning/information.
// Event ID (third argument): 1001 = parse exception, 1002 = attribute error, 1003 = unknown element.
namespace RepackageAppV
{
    /// <summary>
    /// Several members share a value, so turning a number back into a DumpEventIds name (ToString,
    /// Enum.GetName) gives no guaranteed choice between ManifestDebug and Error.
    /// </summary>
    public enum DumpEventIds { ManifestDebug = 1, Error = 1, Warning = 2, ManifestError = 1001, ManifestAttributeError = 1002, UnknownManifestElement = 1003 }

    public static class ReportLevel { public const int Error = 1, Minimum = 2; }
    public static class AppvEventIds { public const int msg_fatal = 1, msg_fatal_xml_parse = 1001, msg_warn_xml_parse = 1002, msg_fatal_xml_parse_unknown = 1003; }
    public static class RepackAppLogSeverity { public const int Fatal = 1, Error = 1; }
    public static class EventDescription { public const int CodeError = 1001, UnexpectedElement = 1003; }

    public partial class RepackageAppv
    {
        public enum EVENT_IDS { EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL = 1001, EVENT_ID_MANIFSET_PARSING_WARNING_CRITICAL = 1002, EVENT_ID_MANIFSET_PARSING_UNKNOWN_ELEMENT = 1003 }
        public enum LOGGING_LEVELS { NORMAL = 1 }
        public enum EventIDs { AppvManifestParsing = 1001, AppvManifestParseUnknownElement = 1003 }
        public enum LOGEVENTS { MANIFEST_PARSE_EXCEPTION = 1001, MANIFEST_UNKNOWNEXTENSION = 1003 }
        public static class errLevel { public const int error = 1, warn = 2; }
        public static class LogID { public const int Normal = 1; }
        public static class DefLib
        {
            public static class Sev { public const int WARN = 2; }
            public static class UserErrors { public const int PACK_ERROR = 1; }
        }

        public const int EVENT_FATAL_ERROR = 1, EVENT_NONFATAL_ERROR = 2;
        public const int ANALYSIS_ID_MANIFEST_ERROR = 1001, ANALYSIS_ID_UNKNOWN_MANIFEST_ITEM = 1003;
        public const int EVENTID_APPVMANIFEST_PARSING_ERROR = 1001, EVENTID_APPVMANIFEST_PARSING_ATTRIBUTE_ERROR = 1002, EVENTID_APPVMANIFEST_PARSING_ERROR_UNKNOWN = 1003;

        // EventLogEntryType Error = 1 and Warning = 2 are the levels above.
        public static void DumpToEventlog(EventLogEntryType EntryType, string msg, int EventID)
        {
            // The cast hands the level's number to the int overload, so an Information entry
            // arrives as 4, a value that none of the names above carry.
            DumpToEventlog((int)EntryType, msg, EventID);
        }
    }
}

namespace AppVManifestClasses
{
    public enum EventID { ParsingFailure = 1001, ParsingWarning = 1002, ParseManifestXMLWarning = 1003 }
}
