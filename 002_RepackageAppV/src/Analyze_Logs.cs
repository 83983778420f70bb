/*
 * Holds the log ingredients found for .NET, each with its own fix flag, plus a collection-wide
 * FixesApplied flag.
 */
using System.Collections.Generic;
using System.Windows;





namespace RepackageAppV
{
    public class Analyzed_DotNet_Log
    {

        public Analyzed_DotNet_Log(Ingredient Ing)
        {
            ing = Ing;
        }

        public Ingredient ing = null;
        public bool FixApplied;
    }

    public class Analyze_DotNetLogs
    {
        public List<Analyzed_DotNet_Log> DotNetLogs = new List<Analyzed_DotNet_Log>();
        public bool FixesApplied = false;
    }
}
