/*
 * Writes trace events for the provider, with one method per argument layout. Each method returns
 * at once unless the event's level and keywords are enabled. Otherwise it lays out one EventData
 * record per argument in a stack buffer and hands the buffer to WriteEvent. Strings are passed as
 * pointers to their characters, with the length counting the terminating null. A DateTime becomes
 * a 64-bit file time held in a local, and an int is passed by address.
 */
using System;
using System.Diagnostics.Eventing;

namespace SellaLor
{
    // The template half of the provider class (one method per event template of the manifest):
    // each packs its arguments as EventData and writes the event.
    internal partial class EventProviderVersionTwo
    {
        internal unsafe bool TemplateTmpl_String_String(ref EventDescriptor eventDescriptor, string Source, string Message)
        {
            int argumentCount = 2;
            // status stays true when the event is disabled, so an event that is skipped still
            // reports success.
            bool status = true;

            if (IsEnabled(eventDescriptor.Level, eventDescriptor.Keywords))
            {
                // stackalloc memory lives until the method returns, so the records stay valid
                // throughout the WriteEvent call.
                byte* userData = stackalloc byte[sizeof(EventData) * argumentCount];
                EventData* userDataPtr = (EventData*)userData;

                // Each size includes the terminating null: a 5-character Source gives (5 + 1) * 2
                // = 12 bytes. .NET strings keep a null after their characters, so a pointer to the
                // pinned characters covers that null as well.
                userDataPtr[0].Size = (uint)(Source.Length + 1) * sizeof(char);
                userDataPtr[1].Size = (uint)(Message.Length + 1) * sizeof(char);

                // fixed pins both strings so the garbage collector cannot move them while
                // WriteEvent reads the pointers; for that reason WriteEvent must be called inside
                // this block.
                fixed (char* a0 = Source, a1 = Message)
                {
                    userDataPtr[0].DataPointer = (ulong)a0;
                    userDataPtr[1].DataPointer = (ulong)a1;
                    status = WriteEvent(ref eventDescriptor, argumentCount, (IntPtr)userData);
                }
            }
            return status;
        }

        internal unsafe bool TemplateTempl_String_DateTime(ref EventDescriptor eventDescriptor, string PackageName, DateTime DateTime)
        {
            int argumentCount = 2;
            bool status = true;

            if (IsEnabled(eventDescriptor.Level, eventDescriptor.Keywords))
            {
                byte* userData = stackalloc byte[sizeof(EventData) * argumentCount];
                EventData* userDataPtr = (EventData*)userData;
                // ToFileTime turns the value into a UTC count of 100-nanosecond intervals. Because
                // fileTime is a stack local, its address needs no pinning.
                long fileTime = DateTime.ToFileTime();

                userDataPtr[0].Size = (uint)(PackageName.Length + 1) * sizeof(char);
                // Only the string needs a fixed block, so the file-time record can be filled in
                // completely before that block.
                userDataPtr[1].DataPointer = (ulong)(&fileTime);
                userDataPtr[1].Size = (uint)sizeof(long);

                fixed (char* a0 = PackageName)
                {
                    userDataPtr[0].DataPointer = (ulong)a0;
                    status = WriteEvent(ref eventDescriptor, argumentCount, (IntPtr)userData);
                }
            }
            return status;
        }

        internal unsafe bool TemplateTempl_String_DateTime_Span(ref EventDescriptor eventDescriptor, string PackageName, DateTime DateTime, string Span)
        {
            int argumentCount = 3;
            bool status = true;

            if (IsEnabled(eventDescriptor.Level, eventDescriptor.Keywords))
            {
                byte* userData = stackalloc byte[sizeof(EventData) * argumentCount];
                EventData* userDataPtr = (EventData*)userData;
                long fileTime = DateTime.ToFileTime();

                userDataPtr[0].Size = (uint)(PackageName.Length + 1) * sizeof(char);
                userDataPtr[1].DataPointer = (ulong)(&fileTime);
                userDataPtr[1].Size = (uint)sizeof(long);
                userDataPtr[2].Size = (uint)(Span.Length + 1) * sizeof(char);

                fixed (char* a0 = PackageName, a2 = Span)
                {
                    userDataPtr[0].DataPointer = (ulong)a0;
                    userDataPtr[2].DataPointer = (ulong)a2;
                    status = WriteEvent(ref eventDescriptor, argumentCount, (IntPtr)userData);
                }
            }
            return status;
        }

        internal unsafe bool TemplateTempl_String_DateTime_Span_Size(ref EventDescriptor eventDescriptor, string Name, DateTime DateTime, string Span, int Size)
        {
            int argumentCount = 4;
            bool status = true;

            if (IsEnabled(eventDescriptor.Level, eventDescriptor.Keywords))
            {
                byte* userData = stackalloc byte[sizeof(EventData) * argumentCount];
                EventData* userDataPtr = (EventData*)userData;
                long fileTime = DateTime.ToFileTime();

                userDataPtr[0].Size = (uint)(Name.Length + 1) * sizeof(char);
                userDataPtr[1].DataPointer = (ulong)(&fileTime);
                userDataPtr[1].Size = (uint)sizeof(long);
                userDataPtr[2].Size = (uint)(Span.Length + 1) * sizeof(char);
                // Size is a parameter and so lives on the stack for the whole call; its record
                // passes 4 bytes from its address.
                userDataPtr[3].DataPointer = (ulong)(&Size);
                userDataPtr[3].Size = (uint)sizeof(int);

                fixed (char* a0 = Name, a2 = Span)
                {
                    userDataPtr[0].DataPointer = (ulong)a0;
                    userDataPtr[2].DataPointer = (ulong)a2;
                    status = WriteEvent(ref eventDescriptor, argumentCount, (IntPtr)userData);
                }
            }
            return status;
        }
    }
}
