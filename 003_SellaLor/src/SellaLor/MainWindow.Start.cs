/*
 * Builds the main window. After the XAML controls exist, the constructor loads the assembly name
 * and two embedded icons, binds the application list, and runs each tab's one-time initialization.
 * It then reads the tool configuration from the registry, empties the package UI, and only after
 * that takes over the command-line requests, which may open a package. The fields below are shared
 * state that the tab code reads. The TC_ fields hold their initializer defaults until
 * ReadToolConfigurationFromRegistry runs, and closing the window writes them back after
 * TestAndClear.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using AppVManifestClasses;
using RepackageAppV;

namespace SellaLor
{
    public partial class MainWindow : Window
    {
        /////////////////////////////////////////////////////////////////////////////// FIELDS READ BY THE TABS
        private string assname;     // assembly short name, for the "/assname;component/rtf/..." help documents

        private ImageSource ImageSourceInfo24;
        private ImageSource ImageSourcePlus24;
        private ImageSource ImageSourceInfo12;
        private ImageSource ImageSourcePluginInfo;
        private ImageSource ImageSourceIssueCaution;
        private ImageSource ImageSourceIssueError;
        private ImageSource ImageSourceIssueOK;
        private ImageSource ImageSourceIssueCleanup;
        private ImageSource ImageSource_Cow_IssueOK1;
        private ImageSource ImageSource_Cow_IssueOK2;

        private FlowDocument FD_AboutVApps;
        private FlowDocument FD_AboutSettings;
        private FlowDocument FD_AboutVFiles;
        private FlowDocument FD_AboutVRegistry;

        private FontFamily ImprovementsFontFamily = new FontFamily("Segoe UI");
        private double ImprovementsFontSize = 12.0;
        private Brush ImprovementsColor = new SolidColorBrush(Colors.Black);
        private Brush ImprovementsColorProcessed = new SolidColorBrush(Colors.Gray);

        private Brush BlackBrush = new SolidColorBrush(Colors.Black);
        private Brush GrayBrush = new SolidColorBrush(Colors.Gray);
        private SolidColorBrush SpinnerBrushNotSpecified = new SolidColorBrush(Color.FromRgb(106, 106, 106));
        private SolidColorBrush SpinnerBrushSpecified = new SolidColorBrush(Colors.DarkBlue);

        // the items of the script Path combo boxes (items added later must show up)
        private ObservableCollection<ScriptPath> ScriptPathList_User_Publish = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_User_Unpublish = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_User_StartVE = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_User_TermVE = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_User_StartApp = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_User_TermApp = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_Machine_Add = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_Machine_Remove = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_Machine_Publish = new ObservableCollection<ScriptPath>();
        private ObservableCollection<ScriptPath> ScriptPathList_Machine_Unpublish = new ObservableCollection<ScriptPath>();

        // the package's applications, offered by the StartApp/TermApp ApplicationId boxes
        private ObservableCollection<CT_Application> ApplicationList = new ObservableCollection<CT_Application>();

        // Tool Configuration (HKCU\Software\LorroTia\SellaLor)
        private bool TC_ClearTempOnExit = false;
        /// <summary>
        /// An index into the compression list: 0 is its first item, SuperFast in
        /// EnumOpcCompressionOption's order.
        /// </summary>
        private int TC_DefaultCompressionIndex = 0;
        private bool TC_DefaultAsNewVersion = false;
        private bool TC_DefaultAutoFolder = false;
        private bool TC_DefaultGenerateCiOnSave = false;
        /// <summary>
        /// Field initializers run before the constructor body, so these three strings are the CI
        /// policy levels that ReadToolConfigurationFromRegistry starts from.
        /// </summary>
        private string TC_CIPolicyPrimaryLevel = "PcaCertificate";
        private string TC_CIPolicyFallbackLevel = "Hash";
        private string TC_CIPolicyDenyAudit = "None";
        private List<ExclusionList4LV> TC_FileSystemAnalExclusions2 = new List<ExclusionList4LV>();
        private List<ExclusionList4LV> TC_RegistryAnalExclusions2 = new List<ExclusionList4LV>();

        private ActiveImprovementPolicies _SettingsImprovementPolicies = new ActiveImprovementPolicies();

        // from the command line (see App)
        private bool CommandLine_AutoFixRequested = false;
        /// <summary>
        /// Copies of App's static flags, set in the constructor; the fix flag can be true only if
        /// IsProductLicensed was true when the window was built.
        /// </summary>
        private bool CommandLine_AutoSave = false;

        /////////////////////////////////////////////////////////////////////////////// START
        public MainWindow()
        {
            InitializeComponent();

            // Both icons come from this assembly's embedded resources at 24 by 24 and are ready
            // before any tab initialization runs.
            Assembly assembly = Assembly.GetExecutingAssembly();
            assname = assembly.GetName().Name;
            ImageSourceInfo24 = ImageSourceFromEmbeddedIcon(assembly, "SellaLor.Icons.Info.ico", 24, 24);
            ImageSourcePlus24 = ImageSourceFromEmbeddedIcon(assembly, "SellaLor.Icons.Plus.ico", 24, 24);
            // Both ApplicationId boxes share one ObservableCollection, so an application added to
            // or removed from ApplicationList shows in both at once.
            T_User_StartApp_ApplicationId.ItemsSource = ApplicationList;
            T_User_TermApp_ApplicationId.ItemsSource = ApplicationList;

            // first: it creates the issue images that the other tabs use
            OneTimeInitialization_Tab_Improvement();
            OneTimeInitialization_Tab_File();
            OneTimeInitialization_Tab_Settings();
            OneTimeInitialization_Tab_VRegistry();
            OneTimeInitialization_Tab_VFiles();
            OneTimeInitialization_Tab_VApps();
            OneTimeInitialization_Tab_Extensions();
            OneTimeInitialization_Tab_TerminateChildProcesses();
            OneTimeInitialization_Tab_AssetIntel();
            OneTimeInitialization_Tab_ToolConfig();

            // Runs after every tab initialization; before it, the TC_ fields hold their
            // initializer values.
            ReadToolConfigurationFromRegistry();

            // The package view starts empty before any command-line package is opened.
            Clearout_PackageUI();

            // applying fixes stays behind the licence check, from the command line too
            CommandLine_AutoFixRequested = App.CommandLine_AutoFixRequested && IsProductLicensed;
            CommandLine_AutoSave = App.CommandLine_AutoSave;
            if (App.CommandLine_PackagePath != null)
            {
                // The package opens inside the constructor, before App.Application_Startup calls
                // Show on this window; App has already made a relative path absolute.
                OpenPackageFilename(App.CommandLine_PackagePath);
            }
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // TestAndClear runs before the configuration is written; e.Cancel is not set here.
            TestAndClear();
            WriteToolConfigurationToRegistry();
        }
    }
}
