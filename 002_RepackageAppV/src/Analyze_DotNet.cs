/*
 * Sorts a package's ingredients into managed assemblies, native images (.ni.exe/.ni.dll) and the
 * .ni.*.aux files that go with them, then pairs each assembly with its native image and aux file
 * by assembly name. RunAnalyze_DotNetFiles clears the three lists and classifies every ingredient
 * by file suffix. It keeps plain EXE/DLL files only when a PE header check finds a CLR header,
 * reports progress through the BackgroundWorker, and finally calls RunMatchups. Plain files get
 * their pairing name from assembly metadata; native images and aux files get it from the file name
 * with the suffix cut off. The count properties read the links RunMatchups leaves, so they mean
 * something only after it has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Depends4Net;
using System.Windows;


using System.IO;



using System.Reflection;

namespace RepackageAppV
{
    /// <summary>
    /// One managed EXE or DLL ingredient. The name read from its metadata is the key RunMatchups
    /// uses to find its native image.
    /// </summary>
    public class Analyze_DotNetFile
    {
        public Ingredient ingredient { get; set; }

        private Depends _depends = null;
        /// <summary>
        /// Set by RunMatchups; stays null when no native image in the package has the same root
        /// assembly name.
        /// </summary>
        public Analyze_DotNetNI AssociatedNI = null;

        /// <summary>
        /// Taken from the last root assembly whose Name is non-null, so with several roots the
        /// later one wins.
        /// </summary>
        public string InternalRootAssemblyName { get; set; }

        public List<AssemblyNode> DepdendentAssemblies = new List<AssemblyNode>();

        public bool IsDotNet { get; set; }
        public bool IsExe { get; set; }
        public bool IsDll { get; set; }

        public string ImageRuntimeVersion { get; set; }

        public Analyze_DotNetFile(Ingredient ing)
        {
            ingredient = ing;
            IsDotNet = false;
            // Case-insensitive suffix test; any name not ending in .DLL is treated as an EXE.
            if(ing.SourceName.ToUpper().EndsWith(".DLL"))
            {
                IsDll = true;
                IsExe = false;
            }
            else
            {
                IsDll= false;
                IsExe= true;
            }

            // Any exception thrown while loading or enumerating the assembly leaves IsDotNet
            // false, and the caller then drops this ingredient.
            try
            {

                _depends = new Depends();
                _depends.AssemblyName = ingredient.SourceName;

                foreach (AssemblyNode asm in _depends.RootAssemblies)
                {
                    if (asm.Name != null)
                        InternalRootAssemblyName = asm.Name;

                    // Null or empty runtime versions are skipped, so an earlier non-empty value is
                    // not overwritten by a blank one.
                    if (asm.ImageRuntimeVersion != null)
                        if (asm.ImageRuntimeVersion.Length > 0)
                            ImageRuntimeVersion = asm.ImageRuntimeVersion;
                }
                IsDotNet = true;
            }
            catch
            {

            }

        }

        /// <summary>
        /// Read by CountMissingNotFixedNI to leave out assemblies whose missing native image has
        /// already been dealt with.
        /// </summary>
        public bool FixApplied;

    }

    /// <summary>
    /// A native image ingredient; its pairing name comes from the file name rather than from
    /// metadata.
    /// </summary>
    public class Analyze_DotNetNI
    {
        public Ingredient ingredient { get; set; }


        public Analyze_DotNetFile AssociatedFile = null;

        public List<AssemblyNode> DepdendentAssemblies = new List<AssemblyNode>();

        public string InternalRootAssemblyName { get; set; }
        public bool IsDotNet { get; set; }
        public bool IsExe { get; set; }
        public bool IsDll { get; set; }


        public Analyze_DotNetNI(Ingredient ing)
        {
            ingredient = ing;
            IsDotNet = false;
            // A name ending in neither .DLL nor .EXE leaves both flags false.
            if (ing.SourceName.ToUpper().EndsWith(".DLL"))
            {
                IsDll = true;
                IsExe = false;
            }
            else if (ing.SourceName.ToUpper().EndsWith(".EXE"))
            {
                IsDll = false;
                IsExe = true;
            }

            try
            {
                InternalRootAssemblyName = ing.SourceName.Substring(ing.SourceName.LastIndexOf('\\') + 1);
                // Drops the 7-character ".ni.dll"/".ni.exe" suffix: "C:\pkg\Foo.ni.dll" becomes
                // "Foo.ni.dll", then "Foo". A file name shorter than 7 characters makes Substring
                // throw, leaving IsDotNet false.
                InternalRootAssemblyName = InternalRootAssemblyName.Substring(0, InternalRootAssemblyName.Length - 7); ;
                IsDotNet = true;
            }
            catch
            {

            }

        }

        public bool FixApplied;

    }

    public class Analyze_DotNetAUX
    {
        public Ingredient ingredient { get; set; }

        public Analyze_DotNetFile AssociatedFile = null;

        public string InternalRootAssemblyName { get; set; }
        public bool IsDotNet { get; set; }
        public bool IsExe { get; set; }
        public bool IsDll { get; set; }


        public Analyze_DotNetAUX(Ingredient ing)
        {
            ingredient = ing;
            IsDotNet = false;
            if (ing.SourceName.ToUpper().EndsWith(".DLL.AUX"))
            {
                IsDll = true;
                IsExe = false;
            }
            else if (ing.SourceName.ToUpper().EndsWith(".EXE.AUX"))
            {
                IsDll = false;
                IsExe = true;
            }

            try
            {
                InternalRootAssemblyName = ing.SourceName.Substring(ing.SourceName.LastIndexOf('\\') + 1);
                // Drops the 11-character ".ni.dll.aux"/".ni.exe.aux" suffix, so "Foo.ni.exe.aux"
                // becomes "Foo", the same key as the native image and its assembly.
                InternalRootAssemblyName = InternalRootAssemblyName.Substring(0, InternalRootAssemblyName.Length - 11); ;
                IsDotNet = true;
            }
            catch
            {

            }

        }

        public bool FixApplied;

    }


    public class Analyze_DotNetFiles
    {
        public List<Analyze_DotNetFile> DotNetFiles = new List<Analyze_DotNetFile>();
        public List<Analyze_DotNetNI> DotNetNIs = new List<Analyze_DotNetNI>();
        public List<Analyze_DotNetAUX> DotNetAUXs = new List<Analyze_DotNetAUX>();

        /// <summary>
        /// current and delta_per are progress percentages; this pass moves the reported value from
        /// current to current + delta_per.
        /// </summary>
        public void RunAnalyze_DotNetFiles(BackgroundWorker worker, double current, double delta_per, Ingredients ings)

        {
            // Clearing first means repeated runs start from an empty set; no links from an earlier
            // run carry over.
            DotNetFiles.Clear();
            DotNetNIs.Clear();
            DotNetAUXs.Clear();

            if (worker != null)
                worker.ReportProgress((int)current);



            // With current 20, delta_per 30 and 10 ingredients, each is 3, so after the fourth
            // ingredient the report is 20 + 3*4 = 32.
            double each = delta_per / (double)ings.IngredientList.Count;
            int which_ing = 0;

            foreach (Ingredient ing in ings.IngredientList)
            {
                try
                {
                    // Native images are tested inside this branch because a name such as
                    // "Foo.ni.dll" also ends in ".DLL".
                    if (ing.SourceName.ToUpper().EndsWith(".EXE") || ing.SourceName.ToUpper().EndsWith(".DLL"))
                    {
                        if (ing.SourceName.ToUpper().EndsWith(".NI.EXE") || ing.SourceName.ToUpper().EndsWith(".NI.DLL"))
                        {
                            Analyze_DotNetNI an = new Analyze_DotNetNI(ing);
                            if (an.IsDotNet)
                            {
                                DotNetNIs.Add(an);

                            }

                        }
                        else
                        {
                            
                            // Reads the PE header directly; exceptions from unreadable or
                            // malformed files land in the catch below and skip the ingredient.
                            if (IsDotNet(ing.SourceName))
                            {
                                Analyze_DotNetFile an = new Analyze_DotNetFile(ing);
                                if (an.IsDotNet)
                                {
                                    DotNetFiles.Add(an);
                                }
                            }
                            

                        }

                    }
                    else if (ing.SourceName.ToUpper().EndsWith(".NI.EXE.AUX") || ing.SourceName.ToUpper().EndsWith(".NI.DLL.AUX"))
                    {
                        // Only aux files belonging to native images reach here; other ingredients
                        // are ignored.
                        Analyze_DotNetAUX an = new Analyze_DotNetAUX(ing);
                        if (an.IsDotNet)
                        {
                            DotNetAUXs.Add(an);
                        }

                    }

                }
                catch
                {
                }

                // Pre-increment makes the report after the first ingredient already include one
                // step.
                if (worker != null)
                    worker.ReportProgress((int)(current + (each) * (double)++which_ing));
            }


            // Runs after the loop, because pairing needs all three lists complete.
            RunMatchups();

            if (worker != null)
                worker.ReportProgress((int)(current + delta_per));


        }

        /// <summary>
        /// For each assembly, scans every native image and aux file for an exact, case-sensitive
        /// name match; if several match, the last one wins. Native image links go both ways, aux
        /// links only from aux to file.
        /// </summary>
        public void RunMatchups()
        {
            foreach (Analyze_DotNetFile f in DotNetFiles)
            {
                f.AssociatedNI = null;

                foreach(Analyze_DotNetNI ni in DotNetNIs)
                {
                    if(f.InternalRootAssemblyName.Equals(ni.InternalRootAssemblyName))
                    {
                        f.AssociatedNI = ni;
                        ni.AssociatedFile = f;
                    }
                }

                foreach (Analyze_DotNetAUX aux in DotNetAUXs)
                {
                    if (f.InternalRootAssemblyName.Equals(aux.InternalRootAssemblyName))
                    {
                        aux.AssociatedFile = f;
                    }
                }

            }

        }

        /// <summary>
        /// Managed assemblies for which RunMatchups found no native image.
        /// </summary>
        public int CountMissingNI
        {
            get
            {
                int r = 0;
                foreach (Analyze_DotNetFile f in DotNetFiles)
                {
                    if(f.AssociatedNI == null)
                    {
                        r++;
                    }
                }
                return r;
            }
        }

        /// <summary>
        /// Like CountMissingNI, but leaves out assemblies already marked FixApplied.
        /// </summary>
        public int CountMissingNotFixedNI
        {
            get
            {
                int r = 0;
                foreach (Analyze_DotNetFile f in DotNetFiles)
                {
                    if (f.AssociatedNI == null)
                    {
                        if(f.FixApplied == false)
                            r++;
                    }
                }
                return r;
            }
        }

        /// <summary>
        /// Native images plus aux files that matched no managed assembly, counted together.
        /// </summary>
        public int CountExtraNIAux
        {
            get
            {
                int r = 0;
                foreach (Analyze_DotNetNI ni in DotNetNIs)
                {
                    if (ni.AssociatedFile == null)
                    {
                        r++;
                    }
                }

                foreach (Analyze_DotNetAUX f in DotNetAUXs)
                {
                    if (f.AssociatedFile == null)
                    {
                        r++;
                    }
                }
                return r;
            }
        }

        /// <summary>
        /// Walks the PE headers to see whether data directory 14, the CLR runtime header, has a
        /// non-zero address. Data directories are 8-byte pairs of address and size.
        /// </summary>
        private bool IsDotNet(string filename)
        {

            bool isDotNet = false;
            UInt32 peHeaderOffset;
            UInt16 posMD;
            UInt32[] udVirtAddresses = new UInt32[16];
            UInt32[] udSize = new UInt32[16];

            // Opening the file can throw for missing or locked files; the caller's catch handles
            // it.
            System.IO.Stream objFileStream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader objBinaryReader = new System.IO.BinaryReader(objFileStream);
            //locate 60h as PE header pointer
            objFileStream.Position = 60;
            //go to PE header
            peHeaderOffset = objBinaryReader.ReadUInt32();
            // Offset 60 in the DOS header holds the file offset of the "PE\0\0" signature.
            objFileStream.Position = peHeaderOffset;
            //COFF "PE/00/00" signature
            objBinaryReader.ReadUInt32();
            // These seven reads cover the 20-byte COFF header (machine, section count, timestamp,
            // symbol table pointer, symbol count, optional header size, characteristics).
            objBinaryReader.ReadUInt16();
            objBinaryReader.ReadUInt16();
            objBinaryReader.ReadUInt32();
            objBinaryReader.ReadUInt32();
            objBinaryReader.ReadUInt32();
            objBinaryReader.ReadUInt16();
            objBinaryReader.ReadUInt16();
            //skip COFF header
            UInt16 optMagic = objBinaryReader.ReadUInt16();
            // Back up 2 bytes to the optional header start; data directories begin 96 bytes in for
            // PE32 and 112 for PE32+ (magic 0x20B). E.g. signature at 128: the magic is read at
            // 152, so the directories start at 248. Convert.ToUInt16 throws if the position
            // exceeds 65535.
            posMD = Convert.ToUInt16(Convert.ToUInt16(objFileStream.Position) - 2 + (optMagic == 0x20B ? 112 : 96));
            objFileStream.Position = posMD;
            // Reads directories 0 through 14, enough to reach the CLR entry at index 14; slot 15
            // is never filled.
            for (int i = 0; i <= 14; i++)
            {
                udVirtAddresses[i] = objBinaryReader.ReadUInt32();
                udSize[i] = objBinaryReader.ReadUInt32();
            }
            //check 14th structure for the metadata
            if (udVirtAddresses[14] == 0)
                isDotNet = false;
            else
                isDotNet = true;

            //cleanup
            objFileStream.Close();

            return isDotNet;
        }

    }
}
