/*
 * Holds shared constants for the MainWindow partial class: string names for three CI policy
 * settings, a debug level, the names and a flag for a classic event log, a numbered event-ID enum
 * and a private struct of save options.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Shapes;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection.Emit;
using System.Management.Automation;

using Xceed.Wpf.Toolkit;
using SellaLor;
using RepackageAppV;

using System.Security.Cryptography;
using System.Windows.Resources;
using System.Windows.Media.Effects;
using Path = System.IO.Path;


namespace SellaLor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        static string sReg_CIPolicyPrimaryLevel = "CIPolicyPrimaryLevel";
        static string sReg_CIPolicyFallbackLevel = "CIPolicyFallbackLevel";
        static string sReg_CIPolicyDenyAudit = "CIPolicyDenyAudit";

        static int TC_DebugLevel = 2;

        private static bool EventLogCreationState = false;  // Flag to signal can't create event source
        /// <summary>
        /// These names differ from the EventSource name LorroTia-SellaLor declared on
        /// EventLog4SellaLor.
        /// </summary>
        private static String eSource = "SellaLor";
        private static String eLog = "LorroTia";
        /// <summary>
        /// Members without an explicit value continue from the one before, so UI_Resizing is 3,
        /// Performance 4, Fixups 21 and RegistryEditing 22.
        /// </summary>
        public enum TMEventIDs
        {
            GeneralError =1,
           GeneralInfo=2,
            UI_Resizing,
            Performance,
            Licensing = 10,
            Analyzer = 20,
            Fixups,
            RegistryEditing,
          
        }


        /// <summary>
        /// Being a struct, each assignment or argument pass gives an independent copy.
        /// </summary>
        private struct TripplePlay
        {
            public string filename;
            public int compressiontype;
            public bool UpdateVersion;
            public bool DoCfgFiles;
            public bool DefaultGenerateCiOnSave;
        }




    }
}
