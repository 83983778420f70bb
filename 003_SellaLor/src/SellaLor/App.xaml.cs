using System;
using System.Windows;

namespace SellaLor
{
    /// <summary>
    /// The start: SellaLor.exe [package.appv] [/AutoFix] [/AutoSave]
    /// A package path is opened once the window is ready; /AutoFix applies all fixes after the analysis,
    /// /AutoSave then saves the package without asking.
    /// </summary>
    public partial class App : Application
    {
        internal static string CommandLine_PackagePath = null;
        internal static bool CommandLine_AutoFixRequested = false;
        internal static bool CommandLine_AutoSave = false;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            foreach (string arg in e.Args)
            {
                string flag = arg.TrimStart('/', '-');
                if (flag.Equals("AutoFix", StringComparison.OrdinalIgnoreCase))
                    CommandLine_AutoFixRequested = true;
                else if (flag.Equals("AutoSave", StringComparison.OrdinalIgnoreCase))
                    CommandLine_AutoSave = true;
                else
                    CommandLine_PackagePath = System.IO.Path.GetFullPath(arg);
            }

            new MainWindow().Show();
        }
    }
}
