// Stand-in for the outside library Depends4Net (assembly dependency walker), which is not
// in the repository. Only what Analyze_DotNet.cs calls: Depends.AssemblyName, Depends.RootAssemblies,
// AssemblyNode.Name, AssemblyNode.ImageRuntimeVersion. It reads the assembly file with Mono.Cecil.
using System.Collections.Generic;
using Mono.Cecil;

namespace Depends4Net
{
    public class AssemblyNode
    {
        public string Name { get; set; }
        public string ImageRuntimeVersion { get; set; }
    }

    public class Depends
    {
        private string _assemblyName;
        private readonly List<AssemblyNode> _rootAssemblies = new List<AssemblyNode>();

        // The file of the assembly to analyze; setting it reads the file (a file that is not
        // a .NET assembly throws BadImageFormatException).
        public string AssemblyName
        {
            get { return _assemblyName; }
            set
            {
                _assemblyName = value;
                _rootAssemblies.Clear();
                using (ModuleDefinition module = ModuleDefinition.ReadModule(value))
                {
                    _rootAssemblies.Add(new AssemblyNode
                    {
                        Name = module.Assembly.Name.Name,
                        ImageRuntimeVersion = module.RuntimeVersion
                    });
                }
            }
        }

        public List<AssemblyNode> RootAssemblies
        {
            get { return _rootAssemblies; }
        }
    }
}
