using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.IO.Compression;


using System.Reflection;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection.Emit;
using System.Diagnostics.Tracing;
using System.Net.Http.Headers;
using Microsoft.SqlServer.Server;

using Debug = System.Diagnostics.Debug;



// This is the new Event Logging Model for Windows
// use PerfView.exe for Event Trcing for Windows ETW viewer/processor/management
// https://github.com/microsoft/perfview/releases/latest
// See https://learn.microsoft.com/en-us/dotnet/framework/wcf/diagnostics/event-logging/introducing-the-event-tracing-model


namespace SellaLor
{
    // Usage: EventLog4SellaLor.Log.OtherInfo("Hello World, PLease work")
    // Usage: EventLog4SellaLor.Log.OtherError("Category", $"OtherError = {exception}");


    /// <summary>
    /// Custom EventSource Names must start with a standard prefix, which is typically the 
    /// name of the company. For example, the standard "Microsoft-Windows" prefix is used 
    /// for Windows-provided event sources. The custom source must also follow a standard 
    /// provider naming pattern: &lt;company name&gt;-&lt;component name&gt;. For example, 
    /// if your company is named “Contoso” and you implement an event source to 
    /// trace component “CoolApp,” the name of your event source would be 
    /// "Contoso-CoolApp." Provider names may include periods “.” and dashes “-”, 
    /// but may not contain spaces.
    ///
    /// </summary>
    [EventSource(Name = "LorroTia-SellaLor")]

    public sealed class EventLog4SellaLor : EventSource
    {
        // https://learn.microsoft.com/en-us/dotnet/framework/wcf/diagnostics/event-logging/defining-event-ids-and-event-properties

        public static EventLog4SellaLor Log = new EventLog4SellaLor();



        public class Keywords
        {
            /// <summary>
            /// Each keyword must be a distinct bit so listeners can enable several keywords with
            /// one mask. For example, Debug | Start is 0x05.
            /// </summary>
            public const EventKeywords Debug = (EventKeywords)(1 << 0);   // bit 0
            public const EventKeywords Information = (EventKeywords)(1 << 1);   // bit 1
            /// <summary>
            /// 0x04 is 1 &lt;&lt; 2, continuing the single-bit sequence. A new keyword should take
            /// 0x80, the next unused bit.
            /// </summary>
            public const EventKeywords Start = (EventKeywords)0x04;

            public const EventKeywords End = (EventKeywords)0x08;


            public const EventKeywords Analyze = (EventKeywords)0x10;

            public const EventKeywords Fix = (EventKeywords)0x20;


            public const EventKeywords Licensing = (EventKeywords)0x40;

        }
        public class Tasks
        {
            /// <summary>
            /// Task values must be unique. Several events share one task, such as events 3 to 6
            /// under OpenPackage, and are grouped under it.
            /// </summary>
            public const EventTask Other = (EventTask)0x1;
            public const EventTask OpenPackage = (EventTask)0x2;
            public const EventTask SavePackage = (EventTask)0x3;
            public const EventTask ApplyFix = (EventTask)0x4;

            public const EventTask Licensing = (EventTask)0x5;

        }

        //
        // It is strongly recommended that the event methods use placeholder names that 
        // are identical to the parameter names. Usually, you can set the message value 
        // to the parameter name enclosed in brackets: Message = "{parameter name}". 
        // This rule can be relaxed for sequential, zero-based parameter placeholders.
        //
        [Event(1, Message = "{0} : {1} ", Level = EventLevel.Informational, Keywords = Keywords.Debug, Task = Tasks.Other, Opcode = EventOpcode.Info)]
        public void OtherInfo(string Category, string Message)
        {
            // The id passed to WriteEvent must equal the id in the Event attribute, and the
            // arguments must follow the parameter order. If they differ, the event is logged
            // against the wrong manifest entry.
            WriteEvent(1, Category, Message);
        }
        /// <summary>
        /// This event shares the Debug keyword with OtherInfo, so a listener can only tell them
        /// apart by level.
        /// </summary>
        [Event(2, Message = "{0} : {1} ", Level = EventLevel.Error, Keywords = Keywords.Debug, Task = Tasks.Other, Opcode = EventOpcode.Info)]
        public void OtherError(string Category, string Message)
        {
            WriteEvent(2, Category, Message);
        }
        [Event(3, Message = "Opening Package {0}  at {1} ", Level = EventLevel.Informational, Keywords = Keywords.Start, Task = Tasks.OpenPackage, Opcode = EventOpcode.Info)]
        public void StartOpenPackage(string Package, DateTime StartTime)
        {
            // No typed WriteEvent overload takes a string and a DateTime, so this call uses the
            // object-array overload, which boxes each argument.
            WriteEvent(3, Package,StartTime);
        }
        /// <summary>
        /// TimeSpan is not a supported EventSource payload type, so this wrapper turns it into a
        /// string before calling the real event method.
        /// </summary>
        [NonEvent]
        public void EndOpenPackage(string Package, DateTime EndTime, TimeSpan Span)
        {
            // The span is formatted by TimeSpan.ToString, for example 00:00:01.5000000 for 1.5
            // seconds.
            EndOpenPackageEvent(Package, EndTime, Span.ToString());
        }
        /// <summary>
        /// The parameter names become the payload field names that listeners see, so renaming one
        /// changes the logged schema.
        /// </summary>
        [Event(4, Message = "Package {0} Opened at {1}  TimeSpan {2} ", Level = EventLevel.Informational, Keywords = Keywords.End, Task = Tasks.OpenPackage, Opcode = EventOpcode.Info)]
        private void EndOpenPackageEvent(string Package, DateTime EndTime, string Span)
        {
            WriteEvent(4, Package, EndTime, Span);
        }
        [NonEvent]
        public void EndOpenPackageAnalyze(string Package, DateTime EndTime, TimeSpan Span)
        {
            EndOpenPackageAnalyzeEvent(Package, EndTime, Span.ToString());
        }
        [Event(5, Message = "Package {0} Analyzed at {1}  TimeSpan {2} ", Level = EventLevel.Informational, Keywords = Keywords.End, Task = Tasks.OpenPackage, Opcode = EventOpcode.Info)]
        private void EndOpenPackageAnalyzeEvent(string Package, DateTime EndTime, string Span)
        {
            WriteEvent(5, Package, EndTime, Span);
        }
        [NonEvent]
        public void EndOpenPackageDisplay(string Package, DateTime EndTime, TimeSpan Span)
        {
            EndOpenPackageDisplayEvent(Package, EndTime, Span.ToString());
        }
        [Event(6, Message = "Package {0} Displayed at {1}  TimeSpan {2} ", Level = EventLevel.Informational, Keywords = Keywords.End, Task = Tasks.OpenPackage, Opcode = EventOpcode.Info)]
        private void EndOpenPackageDisplayEvent(string Package, DateTime EndTime, string Span)
        {
            WriteEvent(6, Package, EndTime, Span);
        }
        [Event(7, Message = "Saving Package {0}  at {1} ", Level = EventLevel.Informational, Keywords = Keywords.Start, Task = Tasks.SavePackage, Opcode = EventOpcode.Info)]
        public void StartSavePackage(string Package, DateTime StartTime)
        {
            WriteEvent(7, Package, StartTime);
        }
        [NonEvent]
        public void EndSavePackage(string Package, DateTime EndTime, TimeSpan Span, long Size)
        {
            EndSavePackageEvent(Package, EndTime, Span.ToString(), Size);
        }
        [Event(8, Message = "Package {0} Saved at {1}  TimeSpan {2} Size {3}", Level = EventLevel.Informational, Keywords = Keywords.End, Task = Tasks.SavePackage, Opcode = EventOpcode.Info)]
        private void EndSavePackageEvent(string Package, DateTime EndTime, string Span, long Size)
        {
            // Four arguments also go through the object-array overload.
            WriteEvent(8, Package, EndTime, Span, Size);
        }
        [Event(9, Message = "Missing Component {0}. UnInstall/ReInstall SellaLor. ", Level = EventLevel.Critical, Keywords = Keywords.Licensing, Task = Tasks.Licensing, Opcode = EventOpcode.Info)]
        public void LicencingMissingComponent(string MissingFile)
        {
            WriteEvent(9, MissingFile);
        }
        [Event(10, Message = "Licensing Error: {0}", Level = EventLevel.Error, Keywords = Keywords.Licensing, Task = Tasks.Licensing, Opcode = EventOpcode.Info)]
        public void LicencingError(string Message)
        {
            WriteEvent(10, Message);
        }
        [Event(11, Message = "Licensing Status: {0}", Level = EventLevel.Informational, Keywords = Keywords.Licensing, Task = Tasks.Licensing, Opcode = EventOpcode.Info)]
        public void LicencingStatus(string Message)
        {
            WriteEvent(11, Message);
        }


        /// <summary>
        /// The message contains a line break, so it shows on two lines in viewers that honour it.
        /// </summary>
        [Event(12, Message = "Fixup Error: {0} : {1}\nTHe package may be compromised.", Level = EventLevel.Error, Keywords = Keywords.Fix, Task = Tasks.ApplyFix, Opcode = EventOpcode.Info)]
        public void FixupError(string Category, string Message)
        {
            WriteEvent(12, Category, Message);
        }


    }

}
