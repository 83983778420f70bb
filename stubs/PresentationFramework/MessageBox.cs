// Stand-in for WPF's PresentationFramework.dll where WPF is absent (Mono), with
// only what RepackageAppv.UnPack and RepackageAppv.Pack name: MessageBox.Show and
// its enums. The message goes to stderr. It is copied beside the program and the
// tests on non-Windows only, and no project references it.
using System;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0
    }

    public enum MessageBoxImage
    {
        Error = 16
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1
    }

    public sealed class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Console.Error.WriteLine(caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
