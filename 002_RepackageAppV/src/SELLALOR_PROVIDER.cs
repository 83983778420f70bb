/*
 * Writes tracing events for opening, analysing and saving packages, licensing, fixups and NGen
 * compiles through one event provider registered under a fixed GUID. Each public method pairs a
 * static EventDescriptor with its arguments and passes both to the provider, either through a
 * typed template method or the base WriteEvent. The provider and descriptors are built once by
 * static initializers and shared by all callers, so no setup call is needed before writing. The
 * nested EventData struct fixes a 16-byte layout for one payload item.
 */
using System;
using System.Diagnostics.Eventing;
using System.Runtime.InteropServices;

namespace SellaLor
{
    public static class SELLALOR_PROVIDER
    {
        /// <summary>
        /// Created on first use of the class; the base EventProvider registers under this GUID when
        /// constructed, and every method below writes through this single instance.
        /// </summary>
        internal static EventProviderVersionTwo m_provider = new EventProviderVersionTwo(new Guid("b76bf194-3769-451d-88d0-835b39a5a9be"));

        /// <summary>
        /// Arguments in order are id, version, channel, level, opcode, task and keywords; level 4
        /// is informational, 2 error and 1 critical, and events 3 to 6 share task 2 so they group
        /// as one package-open operation.
        /// </summary>
        private static EventDescriptor OtherInfo = new EventDescriptor(1, 1, 17, 4, 0, 1, 0x4000000000000002);
        /// <summary>
        /// The keyword literal is above long.MaxValue, so unchecked lets it wrap to a negative long
        /// with the same bit pattern.
        /// </summary>
        private static EventDescriptor OtherError = new EventDescriptor(2, 1, 16, 2, 0, 1, unchecked((long)0x8000000000000001));
        private static EventDescriptor StartOpenPackage = new EventDescriptor(3, 1, 17, 4, 0, 2, 0x4000000000000004);
        private static EventDescriptor EndOpenPackage = new EventDescriptor(4, 1, 17, 4, 0, 2, 0x4000000000000008);
        private static EventDescriptor EndOpenPackageAnalyze = new EventDescriptor(5, 1, 17, 4, 0, 2, 0x4000000000000008);
        private static EventDescriptor EndOpenPackageDisplay = new EventDescriptor(6, 1, 17, 4, 0, 2, 0x4000000000000008);
        private static EventDescriptor StartSavePackage = new EventDescriptor(7, 1, 17, 4, 0, 3, 0x4000000000000004);
        private static EventDescriptor EndSavePackage = new EventDescriptor(8, 1, 17, 4, 0, 3, 0x4000000000000008);
        private static EventDescriptor LicensingMissingComponent = new EventDescriptor(9, 1, 16, 1, 0, 5, unchecked((long)0x8000000000000040));
        private static EventDescriptor LicensingError = new EventDescriptor(10, 1, 16, 2, 0, 5, unchecked((long)0x8000000000000040));
        private static EventDescriptor LicensingStatus = new EventDescriptor(11, 1, 17, 4, 0, 5, 0x4000000000000040);
        private static EventDescriptor FixupError = new EventDescriptor(12, 1, 16, 2, 0, 4, unchecked((long)0x8000000000000020));
        private static EventDescriptor CompileNGen = new EventDescriptor(13, 1, 17, 4, 0, 6, 0x4000000000000020);

        public static bool EventWriteOtherInfo(string Source, string Message)
        {
            // With no session listening, the payload is never built and true is returned, so
            // callers cannot tell a disabled provider from a written event.
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateTmpl_String_String(ref OtherInfo, Source, Message);
        }

        public static bool EventWriteOtherError(string Source, string Message)
        {
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateTmpl_String_String(ref OtherError, Source, Message);
        }

        public static bool EventWriteStartOpenPackage(string PackageName, DateTime DateTime)
        {
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateTempl_String_DateTime(ref StartOpenPackage, PackageName, DateTime);
        }

        public static bool EventWriteEndOpenPackage(string PackageName, DateTime DateTime, string Span)
        {
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateTempl_String_DateTime_Span(ref EndOpenPackage, PackageName, DateTime, Span);
        }

        public static bool EventWriteEndOpenPackageAnalyze(string PackageName, DateTime DateTime, string Span)
        {
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateTempl_String_DateTime_Span(ref EndOpenPackageAnalyze, PackageName, DateTime, Span);
        }

        public static bool EventWriteEndOpenPackageDisplay(string PackageName, DateTime DateTime, string Span)
        {
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateTempl_String_DateTime_Span(ref EndOpenPackageDisplay, PackageName, DateTime, Span);
        }

        public static bool EventWriteStartSavePackage(string PackageName, DateTime DateTime)
        {
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateTempl_String_DateTime(ref StartSavePackage, PackageName, DateTime);
        }

        public static bool EventWriteEndSavePackage(string Name, DateTime DateTime, string Span, int Siae)
        {
            if (!m_provider.IsEnabled())
                return true;
            // Siae fills the slot after name, time and span in the save-end template.
            return m_provider.TemplateTempl_String_DateTime_Span_Size(ref EndSavePackage, Name, DateTime, Span, Siae);
        }

        public static bool EventWriteLicensingMissingComponent(string val)
        {
            // Unlike the template methods above, there is no IsEnabled check here, so the string
            // goes to the base WriteEvent on every call and its result is returned as is.
            return m_provider.WriteEvent(ref LicensingMissingComponent, val);
        }

        public static bool EventWriteLicensingError(string val)
        {
            return m_provider.WriteEvent(ref LicensingError, val);
        }

        public static bool EventWriteLicensingStatus(string val)
        {
            return m_provider.WriteEvent(ref LicensingStatus, val);
        }

        public static bool EventWriteFixupError(string Source, string Message)
        {
            if (!m_provider.IsEnabled())
                return true;
            return m_provider.TemplateTmpl_String_String(ref FixupError, Source, Message);
        }

        public static bool EventWriteCompileNGen(string val)
        {
            return m_provider.WriteEvent(ref CompileNGen, val);
        }
    }

    internal partial class EventProviderVersionTwo : EventProvider
    {
        internal EventProviderVersionTwo(Guid id)
            : base(id)
        {
        }

        /// <summary>
        /// Explicit offsets pin the struct to 16 bytes, an 8-byte data pointer, a 4-byte size and 4
        /// reserved bytes, the same layout as the native ETW EVENT_DATA_DESCRIPTOR.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        private struct EventData
        {
            [FieldOffset(0)]
            internal ulong DataPointer;
            [FieldOffset(8)]
            internal uint Size;
            [FieldOffset(12)]
            internal int Reserved;
        }
    }
}
