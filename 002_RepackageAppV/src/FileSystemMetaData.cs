/*
 * Keeps an editable in-memory copy of a filesystem metadata XML file and writes it back out.
 * ReadInExistingFile parses the file into Contents, which holds four lists: a tree of file-system
 * entries under each FileSystem container, flat lists of empty directories and opaque directories,
 * and static-dependency executables. The public Add, Remove, Rename and Move methods change
 * Contents and mostly set HasChanged. WriteOutFile then rebuilds the whole document from Contents.
 * In the tree, a full path is rebuilt by joining each entry's LongName with backslashes from the
 * top-level entry down, while each empty or opaque entry stores a whole path in its LongName.
 * Fields xmlns and level are shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace RepackageAppV
{
    /// <summary>
    /// Most edit methods only act on containers that a prior ReadInExistingFile put into Contents.
    /// For example, an empty or opaque folder is added only to the first container in its list, so
    /// with no container nothing is added.
    /// </summary>
    public class FileSystemMetaData
    {
        /// <summary>
        /// Set to true by most edit methods when they change Contents. Nothing here sets it back to
        /// false, and WriteOutFile writes regardless of its value.
        /// </summary>
        public bool HasChanged = false;

        /// <summary>
        /// Replaced by a fresh, empty instance at the start of every ReadInExistingFile call.
        /// </summary>
        public FileSystemMetaData_Contents Contents = new FileSystemMetaData_Contents();
        
        //Element Names
        private string xmlns_static = @"http://schemas.microsoft.com/appv/2010/FilesystemMetadata";
        /// <summary>
        /// Reading sets this to the loaded document's default namespace, and writing sets it to the
        /// fixed namespace string. The CreatexChild helpers use whatever value it holds at the
        /// time.
        /// </summary>
        private XNamespace xmlns;    
        /// <summary>
        /// Element local names. Reading combines them with xmlns for direct children of the root,
        /// but matches nested entries with Contains and attributes with EndsWith on the local name.
        /// </summary>
        private string s_Metadata = @"Metadata";
        private string s_FileSystem = @"Filesystem";
        private string s_EmptyDirectories = @"EmptyDirectories";
        private string s_OpaqueDirectories = @"OpaqueDirectories";
        private string s_StaticDependencies = @"StaticDependencies";
        private string s_Executable = @"Executable";
        private string s_Entry = @"Entry";

        //Attribute Names
        private string s_Root = @"Root";
        /// <summary>
        /// Attribute names are written without a namespace, so the attributes in the output are
        /// unqualified.
        /// </summary>
        private string s_Long = @"Long";
        private string s_Short = @"Short";
        private string s_Ordinal = @"Ordinal";        

        /// <summary>
        /// Nesting depth, raised and lowered around recursion. It only decides how many tabs go in
        /// front of lines of the returned log text.
        /// </summary>
        private int level = 0;
        
        /// <summary>
        /// Win32 call that returns the 8.3 short form of an existing path. It returns the number of
        /// characters written, or 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern UInt32 GetShortPathName(string lpszLongPath, [Out] char[] lpszShortPath, int cchBuffer);

        /// <summary>
        /// Asks Windows for the short form of a path that exists on disk. Returns "" when the name
        /// is null or the call returns 0, for example when the path does not exist.
        /// </summary>
        private string GetShortFileNameFromLong(string long_name)
        {
            if(long_name != null)
            {
                char[] buf = new char[1024];
                long result = GetShortPathName(long_name, buf, buf.Length);
                if(result > 0)
                {
                    // The buffer still holds trailing null characters, so the string is cut to the
                    // returned length. Example: a result of 20 keeps buf[0..19].
                    string strbuf = new String(buf);
                    return strbuf.Substring(0, (int)result);
                }
            }
            return "";
        }

        /// <summary>
        /// Parses the file into a new Contents and returns a newline-separated log of what it
        /// found. It never throws. Any exception is appended to the log, and Contents keeps
        /// whatever was parsed before the failure.
        /// </summary>
        public string ReadInExistingFile (string Filename)
        {
            string sRetVal = "";  
            Contents = new FileSystemMetaData_Contents();

            try
            {
                //open
                XDocument doc = XDocument.Load(Filename);
                sRetVal += "\n\tFileSystemMetadata.xml File opened.";            

                // The namespace comes from the file itself rather than the fixed constant, so
                // Element lookups match whatever default namespace the file declares. The root
                // element's own name is not checked.
                xmlns = doc.Root.GetDefaultNamespace();

                XElement FileSystemEl;                              
                XElement EmptyDirsEl;            
                XElement OpaqueDirsEl;        
                XElement StaticDependenciesEl;

                // Element returns only the first matching child, so at most one FileSystem, one
                // EmptyDirectories and one OpaqueDirectories container are read per file.
                FileSystemEl = doc.Root.Element(xmlns + s_FileSystem);
                if (FileSystemEl != null)
                {
                    sRetVal += "\n\t\tFileSystem element found.";                
                    level = 0;

                    FileSystemMetaData_FileSystem ent = new FileSystemMetaData_FileSystem();

                    //should only be one Root and one Short attribute
                    foreach (XAttribute att in FileSystemEl.Attributes())
                    {
                        // Suffix matching: any attribute whose local name ends in "Root" or
                        // "Short" is taken. If several match, the last one overwrites the earlier
                        // values.
                        if (att.Name.LocalName.EndsWith(s_Root))
                        {
                            ent.Root = att.Value;
                        }
                        if (att.Name.LocalName.EndsWith(s_Short))
                        {
                            ent.ShortName = att.Value;                        
                        }
                    }
                    // The container is added even if it holds no entries, so later calls that add
                    // files have a FileSystem to walk.
                    Contents.FileSystem_List.Add(ent);

                    foreach (XElement childEntryEl in FileSystemEl.Elements())
                    {
                        // Only children whose local name contains "Entry" become top-level
                        // entries. Everything below them is read recursively, whatever its element
                        // name.
                        if (childEntryEl.Name.LocalName.Contains(s_Entry)) //Entry
                        {
                            level = 1;
                            FileSystemMetaData_Entry4FS childentry = ReadIn_DirectoryElement4FS(childEntryEl);
                            if(childentry != null)
                            {
                                ent.ChildEntries.Add(childentry);
                            }                        
                        }
                    }
                }                             

                //EmptyDirs
                EmptyDirsEl = doc.Root.Element(xmlns + s_EmptyDirectories);
                if (EmptyDirsEl != null)
                {
                    sRetVal += "\n\t\tEmptyDirectories element found.";
                    level = 0;

                    // An EmptyDirectories container is added even when it has no entries.
                    // AddEmptyFolderToFileSystemMetaData and the other empty-list methods only act
                    // when a container exists.
                    FileSystemMetaData_Empty ent = new FileSystemMetaData_Empty();
                    //should be no attributes for EmptyDirs
                    Contents.Empty_List.Add(ent);

                    foreach (XElement childEntryEl in EmptyDirsEl.Elements())
                    {
                        sRetVal += "\n\tEmptyDirectories entry found.";
                        if (childEntryEl.Name.LocalName.Contains(s_Entry))
                        {
                            // Each Entry becomes a flat record whose LongName is a whole package
                            // path, not one path segment as in the tree.
                            FileSystemMetaData_Entry4Empty childentry = new FileSystemMetaData_Entry4Empty(); 
                            foreach (XAttribute att in childEntryEl.Attributes())
                            {
                                if (att.Name.LocalName.EndsWith(s_Long))
                                {
                                    childentry.LongName = att.Value;
                                }
                                if (att.Name.LocalName.EndsWith(s_Short))
                                {
                                    childentry.ShortName = att.Value;
                                }
                            }
                            ent.ChildEntries.Add(childentry);

                            sRetVal += "\n\t\tEmptyDirectory Long=\"" + childentry.LongName + "\" \n\t\tShort=\"" + childentry.ShortName + "\"";
                        }
                    }
                }

                //OpaqueDirs
                OpaqueDirsEl = doc.Root.Element(xmlns + s_OpaqueDirectories);
                if (OpaqueDirsEl != null)
                {
                    sRetVal += "\n\t\tOpaqueDirectories element found.";
                    level = 0;

                    // Built like the empty container: an empty opaque container is still added so
                    // later additions have somewhere to go.
                    FileSystemMetaData_Opaque ent = new FileSystemMetaData_Opaque();
                    //should be no attributes for OpaqueDirs
                    foreach (XAttribute att in OpaqueDirsEl.Attributes())
                    {                        
                    }                                

                    Contents.Opaque_List.Add(ent);
                    foreach (XElement childEntryEl in OpaqueDirsEl.Elements())
                    {
                        sRetVal += "\n\t\tOpaqueDirectories entry found.";
                        if (childEntryEl.Name.LocalName.Contains(s_Entry))
                        {
                            // Opaque entries are flat records with a whole path in LongName and an
                            // optional ShortName.
                            FileSystemMetaData_Entry4Opaque childentry = new FileSystemMetaData_Entry4Opaque(); 
                            foreach (XAttribute att in childEntryEl.Attributes())
                            {
                                if (att.Name.LocalName.EndsWith(s_Long))
                                {
                                    childentry.LongName = att.Value;
                                }
                                if (att.Name.LocalName.EndsWith(s_Short))
                                {
                                    childentry.ShortName = att.Value;
                                }
                            }
                            ent.ChildEntries.Add(childentry);

                            sRetVal += "\n\t\tOpaqueDirectory Long=\"" + childentry.LongName + "\" \n\t\tShort=\"" + childentry.ShortName + "\"";
                        }
                    }
                }

                //StaticDependencies
                StaticDependenciesEl = doc.Root.Element(xmlns + s_StaticDependencies);
                if (StaticDependenciesEl != null)
                {
                    // Every child of StaticDependencies becomes one executable record, whatever
                    // its element name. Only its Long attribute is read.
                    foreach (XElement childEntryEl in StaticDependenciesEl.Elements())
                    {
                        FileSystemMetaData_Executable ent = new FileSystemMetaData_Executable();

                        foreach (XAttribute att in childEntryEl.Attributes())
                        {
                            if (att.Name.LocalName.EndsWith(s_Long))
                            {
                                ent.Long = att.Value;
                            }                           
                        }

                        // Each nested element becomes an entry with Long and Ordinal values. An
                        // entry without a Long attribute is dropped.
                        foreach (XElement eventryel in childEntryEl.Elements())
                        {
                            FileSystemMetaData_ExecucutableEntry execentry = new FileSystemMetaData_ExecucutableEntry();
                            foreach (XAttribute att in eventryel.Attributes())
                            {
                                if (att.Name.LocalName.EndsWith(s_Long))
                                {
                                    execentry.Long = att.Value;
                                }
                                if (att.Name.LocalName.EndsWith(s_Ordinal))
                                {
                                    execentry.Ordinal = att.Value;
                                }
                            }
                            if(execentry.Long != null)
                            {
                                ent.Entry.Add(execentry);
                            }
                        }
                        Contents.StaticDependencyExecutable_List.Add(ent);
                        sRetVal += "\n\t\tStaticDependency: added";
                    }                  

                }

                // Appended only when no exception was raised, so its absence in the log marks a
                // failed read.
                sRetVal += "\n\tFileSystemMetadata.xml File closed.";
            }
            catch (Exception ex )
            {
                sRetVal += "\nEXCEPTION IN READING FILESYSTEMMETADATA.XML: " + ex.Message;
            }
         
            return sRetVal;
        }

        /// <summary>
        /// Rebuilds the entire document from Contents in the fixed namespace and overwrites
        /// Filename, first copying the old file to a backup. Returns a log of what was written. If
        /// Contents is null, nothing is written and "" is returned.
        /// </summary>
        public string WriteOutFile(string Filename)
        {
            string sRetVal = "";          
            xmlns = xmlns_static;           

            if (Contents != null)
            {
                //file backup
                try
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(Filename);
                    // Every ".xml" in the path becomes ".bak.xml". Example:
                    // "...\FilesystemMetadata.xml" becomes "...\FilesystemMetadata.bak.xml".
                    // CopyTo does not overwrite, so if that backup already exists it throws. The
                    // exception is only logged to the event log, and writing continues.
                    fileInfo.CopyTo(Filename.Replace(".xml", ".bak.xml"));
                }
                catch (Exception ex)
                {
                    RepackageAppv.DumpToEventlog(1, "FileSystemMetaData backup exception: " + ex.Message, 1);
                }

                //file header
                XDocument xroot = new XDocument(
                    new XDeclaration("1.0", "utf-8", null),
                    new XElement(xmlns + s_Metadata)
                    );
                sRetVal += "\n\tRoot Element created.";

                //write FileSystems
                level = 0;
                // Sections are written in a fixed order: FileSystem containers, EmptyDirectories,
                // OpaqueDirectories, then StaticDependencies.
                foreach (FileSystemMetaData_FileSystem fs in Contents.FileSystem_List)
                {
                    XElement FilesystemEl = new XElement(xmlns + s_FileSystem);
                    // Root and Short attributes are left out when the stored value is null.
                    if(fs.Root != null)
                    {
                        FilesystemEl.Add(new XAttribute (s_Root, fs.Root));
                    }
                    if(fs.ShortName != null)
                    {
                        FilesystemEl.Add(new XAttribute(s_Short, fs.ShortName));
                    }
                    // level is 2 while each top-level entry's subtree is written, so each log line
                    // gets "\n\t" plus two tabs. Only top-level entries are logged;
                    // CreatexChild4FS writes their descendants without logging them.
                    level = 1;
                    foreach (FileSystemMetaData_Entry4FS f in fs.ChildEntries)
                    {
                        level++;
                        XElement Entryel4FS = this.CreatexChild4FS(f);
                        FilesystemEl.Add(Entryel4FS);
                        string levelspace = "\n\t";
                        for (int inc = 0; inc < level; inc++)
                        {
                            levelspace += "\t";
                        }
                        sRetVal += levelspace + "entry Child added to output with Long=\"" + f.LongName + "\" and Short=\"" + f.ShortName + "\"";
                        level--;
                    }
                    xroot.Root.Add(FilesystemEl);

                    sRetVal += "\n\tFilesystem Element written.";
                }

                //write Empty
                foreach (FileSystemMetaData_Empty empty in Contents.Empty_List)
                {
                    // The log indentation here uses level as the FileSystem loop left it: 1 after
                    // at least one FileSystem container, otherwise 0.
                    XElement EmptyEl = new XElement(xmlns + s_EmptyDirectories);                                        
                    foreach (FileSystemMetaData_Entry4Empty f in empty.ChildEntries)
                    {
                        XElement Entryel4Empty = this.CreatexChild4Empty(f);
                        EmptyEl.Add(Entryel4Empty);

                        string levelspace = "\n\t";
                        for (int inc = 0; inc < level; inc++)
                        {
                            levelspace += "\t";
                        }
                        sRetVal += levelspace + "entry Child added to output with Long=\"" + f.LongName + "\" and Short=\"" + f.ShortName + "\"";
                    }

                    xroot.Root.Add(EmptyEl);

                    sRetVal += "\n\tEmptyDirectories Element written.";
                }

                //write Opaque
                foreach (FileSystemMetaData_Opaque opaque in Contents.Opaque_List)
                {
                    // level is pinned to 1, so each opaque log line starts with two tabs.
                    XElement OpaqueEl = new XElement(xmlns + s_OpaqueDirectories);
                    level = 1;
                    foreach (FileSystemMetaData_Entry4Opaque f in opaque.ChildEntries)
                    {
                        XElement EntryEl4Opaque = this.CreatexChild4Opaque(f);
                        OpaqueEl.Add(EntryEl4Opaque );

                        string levelspace = "\n\t";
                        for (int inc = 0; inc < level; inc++)
                        {
                            levelspace += "\t";
                        }
                        sRetVal += levelspace + "entry Child added to output with Long=\"" + f.LongName + "\" and Short=\"" + f.ShortName + "\"";
                    }                    
                    xroot.Root.Add(OpaqueEl);

                    sRetVal += "\n\tOpaqueDirectories Element written.";
                }

                // Unlike the other sections, a StaticDependencies element is always written, even
                // when the list is empty.
                XElement StaticDepsel = new XElement(xmlns + s_StaticDependencies);

                foreach (FileSystemMetaData_Executable exeEnt in Contents.StaticDependencyExecutable_List)
                {
                    XElement Executableel = new XElement(xmlns + s_Executable);
                    // Long must be non-null for every executable and every entry, because
                    // XAttribute rejects a null value.
                    Executableel.Add(new XAttribute(s_Long, exeEnt.Long));                    
                    foreach (FileSystemMetaData_ExecucutableEntry execComp in exeEnt.Entry)
                    {
                        XElement Entryel = new XElement(xmlns + s_Entry);
                        Entryel.Add(new XAttribute(s_Long, execComp.Long));                        
                        // Ordinal is written only when it has text, so entries read without an
                        // Ordinal round-trip without one.
                        if(execComp.Ordinal != null && execComp.Ordinal.Length>0)
                        {
                            Entryel.Add(new XAttribute(s_Ordinal, execComp.Ordinal));
                        }
                        Executableel.Add(Entryel);
                    }
                    StaticDepsel.Add(Executableel);                    

                    sRetVal += "\n\tStaticDependencies Executable Element written.";
                }

                xroot.Root.Add(StaticDepsel);

                sRetVal += "\n\tStaticDependencies written.";
                
                //write                      
                sRetVal += "\n\tReady to write updated file.";                
                // Save overwrites Filename. Nothing catches exceptions from Save, so they reach
                // the caller.
                xroot.Save(Filename);
                sRetVal += "\n\tWrite complete.";
            }
            return sRetVal;
        }


        /// <summary>
        /// Looks up a stored short name for a full package path. It first walks the tree under
        /// every top-level entry whose LongName is a prefix of the path. If that yields no non-null
        /// result, it checks empty-directory entries for an exact LongName match. Returns null when
        /// nothing matches.
        /// </summary>
        public string FindShortnameFor(string packagefile)
        {
            string sRetVal = null;

            foreach(FileSystemMetaData_FileSystem fs in Contents.FileSystem_List)
            {
                foreach(FileSystemMetaData_Entry4FS fsentry in fs.ChildEntries)
                {
                    if(packagefile.StartsWith(fsentry.LongName))
                    {
                        // The private overload returns null when the path is absent or its leaf
                        // has no ShortName, so the search then goes on to the next top-level
                        // entry.
                        sRetVal = this.FindShortnameFor(packagefile, fsentry);
                        if (sRetVal != null)
                        {
                            return sRetVal;
                        }
                    }
                }
            }
            foreach(FileSystemMetaData_Empty empty in Contents.Empty_List)
            {
                foreach(FileSystemMetaData_Entry4Empty enEntry in empty.ChildEntries)
                {
                    if(packagefile.Equals(enEntry.LongName))
                    {
                        // Returns the stored ShortName as is, which may itself be null.
                        return enEntry.ShortName;
                    }
                }
            }
            return sRetVal;
        }


        /// <summary>
        /// Removes a package file from the tree, the opaque list and the empty list, then
        /// optionally prunes folders above it that are left empty. It returns true only when
        /// RemoveFromEmptyList reports a non-empty short name; removals from the tree or opaque
        /// list alone leave it false.
        /// </summary>
        public bool RemoveFromAllListsEntryFor(string packagefile, bool cleanupparents = true)
        {
            
            bool sRetVal = false;
            // The path must contain a backslash: otherwise LastIndexOf gives -1 and Substring
            // throws. Example: "Root\VFS\a.txt" gives the parent "Root\VFS".
            string emptypackagefile = packagefile.Substring(0,packagefile.LastIndexOf('\\'));
            bool found4fs = false;
            bool foundopacity = false;
            
            //search filesystemdata
            foreach (FileSystemMetaData_FileSystem fs in Contents.FileSystem_List)
            {
                foreach (FileSystemMetaData_Entry4FS fsentry in fs.ChildEntries)
                {
                    string sofar = "";
                    string shortsofar = "";
                    // Each top-level entry starts from empty paths, so paths are matched beginning
                    // at its own LongName. The break only leaves the inner loop, so found4fs ends
                    // up holding the result of the last search made.
                    found4fs = this.RemoveEntry4FS(fsentry, sofar, shortsofar, packagefile);
                    if (found4fs)
                    {
                        this.HasChanged = true;
                        break;
                    }
                }
            }

            //search opaquedata
            foundopacity = this.RemoveOpacity(packagefile);

            //search empty data
            if(!string.IsNullOrEmpty(this.RemoveFromEmptyList(packagefile)))
            {
                this.HasChanged = true;
                sRetVal = true;
            }


            if(cleanupparents)
            {
                if (found4fs || foundopacity || sRetVal)
                {
                    // Pruning starts at the file's parent folder and climbs from there.
                    RemoveFolderIfEmptyRecursiveUp(emptypackagefile);
                }
            }

            return sRetVal;
        }

        /// <summary>
        /// Removes a folder's tree node if that node has no children, then drops the folder and
        /// anything under it from the opaque and empty lists, and repeats for the parent. It stops
        /// at the first folder that is not removed, or when no backslash remains after position 0.
        /// Example: "Root\VFS\App" removed leads to "Root\VFS", then to "Root", which is never
        /// removed because only descendants of a top-level entry are checked.
        /// </summary>
        public bool RemoveFolderIfEmptyRecursiveUp(string packagefolder)
        {
            bool sRetVal = RemoveEntry4FS_IfEmpty(packagefolder);
            
            if (sRetVal)
            {
                RemoveOpacity(packagefolder);
                RemoveFromEmptyList(packagefolder);

                int index = packagefolder.LastIndexOf('\\');
                if (index > 0)
                {
                    string emptypackagefile = packagefolder.Substring(0, index);
                    RemoveFolderIfEmptyRecursiveUp(emptypackagefile);
                }
            }
            return sRetVal;
        }

        /// <summary>
        /// Walks one subtree while building the full long path and the matching short path side by
        /// side. Each short segment uses the entry's ShortName, falling back to its LongName. It
        /// descends only into children whose path is a prefix of packagefile, and it returns true
        /// once a child at exactly that path has been removed.
        /// </summary>
        private bool RemoveEntry4FS(FileSystemMetaData_Entry4FS entry, string pathsofar, string shortsofar, string packagefile)
        {
            bool sRetVal = false;
            string pathsofarnew = pathsofar;
            string shortsofarnew = shortsofar;

            if (pathsofarnew.Length != 0)
            {
                pathsofarnew += @"\";
            }

            pathsofarnew += entry.LongName;

            //calculate short path
            if (shortsofarnew.Length != 0)
            {
                shortsofarnew += @"\";
            }

            if (entry.ShortName != null)
            {
                shortsofarnew += entry.ShortName;
            }                
            else
            {
                shortsofarnew += entry.LongName;
            }
                            
            //check if entry has a child
            FileSystemMetaData_Entry4FS foundentry = null;
            foreach (FileSystemMetaData_Entry4FS childentry in entry.ChildEntries)
            {
                // Example: packagefile "Root\VFS\a.txt" at entry "Root" gives chkstring
                // "Root\VFS", a prefix, so the walk recurses into VFS. There, chkstring
                // "Root\VFS\a.txt" is equal, so a.txt is found.
                string chkstring = pathsofarnew + @"\" + childentry.LongName;
                if (packagefile.Equals(chkstring))
                {
                    foundentry = childentry;
                }
                else if(packagefile.StartsWith(chkstring))
                {
                    sRetVal = this.RemoveEntry4FS(childentry, pathsofarnew, shortsofarnew, packagefile);
                    if(sRetVal)
                    {
                        return sRetVal;
                    }
                }

            }

            // Removal happens after the loop has finished, so the foreach is not enumerating
            // ChildEntries while it changes.
            if(foundentry != null)
            {
                entry.ChildEntries.Remove(foundentry);
                this.HasChanged = true;
                
                //leave empty true longname,short names
                if(entry.ChildEntries.Count == 0)
                {                                        
                    FileSystemMetaData_Entry4Empty newent = new FileSystemMetaData_Entry4Empty();
                    newent.LongName = pathsofarnew;                                    
                    newent.ShortName = shortsofarnew;
                    this.AddEmptyFolderToFileSystemMetaData(newent);                    
                }

                sRetVal = true;
                return sRetVal;               
            }
            return sRetVal;
        }

        /// <summary>
        /// Adds a path to the tree of every FileSystem container. It splits the path at
        /// backslashes, walks down from the top-level entry matching the first segment, and creates
        /// any missing segments. Only a newly created last segment receives shortfilename; new
        /// intermediate folders get no ShortName. If the full path already exists, nothing changes
        /// and existing short names are kept.
        /// </summary>
        public void AddFileToFileSystemMetaData(string longname, string shortfilename)
        {       
            
            //break the package file apart to long & short Entries.
            
            string[] LongNames = longname.Split('\\'); //@"Root\VFS\ProgramFilesX86\Microsoft Office XP Professional\Office10" -> Root, VFS,ProgramFilesX86,MicrosoftOfficeXPProfessional,Office10
            
            foreach (FileSystemMetaData_FileSystem fs in Contents.FileSystem_List)
            {
                bool created = false;

                //go to correct Root
                foreach (FileSystemMetaData_Entry4FS entry in fs.ChildEntries)
                {
                    
                    FileSystemMetaData_Entry4FS currententry = entry;

                    // Example: with "Root\VFS" already present, "Root\VFS\App\a.exe" creates App
                    // with no ShortName and a.exe carrying shortfilename.
                    if (LongNames[0].Equals(currententry.LongName))
                    {
                        created = true;
                        for (int i = 1; i < LongNames.Length; i++)
                        {
                            FileSystemMetaData_Entry4FS search = this.FindEntry(currententry, LongNames[i]);
                            if (search != null)
                            {
                                currententry = search;
                            }
                            else
                            {
                                //create the new entry
                                FileSystemMetaData_Entry4FS newent = new FileSystemMetaData_Entry4FS();
                                newent.LongName = LongNames[i];

                                // Only the leaf gets a short name, so new folders are written
                                // without a Short attribute.
                                if (i == (LongNames.Length - 1))
                                {
                                    newent.ShortName = shortfilename;
                                }

                                currententry.ChildEntries.Add(newent);

                                currententry = newent;
                                this.HasChanged = true;
                            }

                        }
                    }                  
                }  
                
                //if we have to create new path for a root
                if (!created)
                {
                    // A path with no backslash becomes a single top-level entry that carries the
                    // short name.
                    if (LongNames.Length == 1)
                    {
                        FileSystemMetaData_Entry4FS newent = new FileSystemMetaData_Entry4FS();
                        newent.LongName = longname;
                        newent.ShortName = shortfilename;
                        fs.ChildEntries.Add(newent);
                        this.HasChanged = true;
                    }
                    else
                    {
                        FileSystemMetaData_Entry4FS currententry = null;
                        for (int i = 0; i <= (LongNames.Length-1) ; i++)
                        {                            
                            // The new top-level entry has no ShortName. The following iterations
                            // hang each further segment below the previous one.
                            if(i == 0)
                            {
                                currententry = new FileSystemMetaData_Entry4FS();
                                currententry.LongName = LongNames[i];                                
                                
                                fs.ChildEntries.Add(currententry);
                                this.HasChanged = true;
                            }
                            else                                
                            {
                                if (i != (LongNames.Length - 1))
                                {
                                    FileSystemMetaData_Entry4FS newent = new FileSystemMetaData_Entry4FS();
                                    newent.LongName = LongNames[i];
                                    currententry.ChildEntries.Add(newent);

                                    currententry = newent;
                                    this.HasChanged = true;                                   
                                }
                                else
                                {
                                    FileSystemMetaData_Entry4FS newent = new FileSystemMetaData_Entry4FS();
                                    newent.LongName = LongNames[i];   
                                    newent.ShortName = shortfilename;

                                    currententry.ChildEntries.Add(newent);

                                    currententry = newent;
                                    this.HasChanged = true;
                                }
                                
                            }                                

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries each top-level entry in turn and stops at the first one whose subtree reports a
        /// removal. Unlike most edit methods, it does not set HasChanged.
        /// </summary>
        private bool RemoveEntry4FS_IfEmpty(string folder)
        {          
            bool sRetVal = false;
            //search filesystemdata
            foreach (FileSystemMetaData_FileSystem fs in this.Contents.FileSystem_List)
            {
                foreach (FileSystemMetaData_Entry4FS fsentry in fs.ChildEntries)
                {
                    string sofar = "";
                    string shortsofar = ""; 
                    sRetVal = this.RemoveEntry4FS_IfEmpty(fsentry, sofar, shortsofar, folder);
                    if (sRetVal)
                    {
                        return true;
                    }
                }
            }           
            return sRetVal;
        }

        /// <summary>
        /// Removes the child at exactly foldername only if that child has no children. After a
        /// deeper removal, it also removes the child it passed through if that child is now empty.
        /// One call can therefore remove a whole chain of emptied folders. Returns true if anything
        /// was removed.
        /// </summary>
        private bool RemoveEntry4FS_IfEmpty(FileSystemMetaData_Entry4FS entry, string pathsofar, string shortsofar, string foldername)
        {
            bool sRetVal = false;
            string pathsofarnew = pathsofar;
            string shortsofarnew = shortsofar;

            if (pathsofarnew.Length != 0)
            {
                pathsofarnew += @"\";
            }

            pathsofarnew += entry.LongName;
             
            //calculate short path
            if (shortsofarnew.Length != 0)
            {
                shortsofarnew += @"\";
            }

            if (entry.ShortName != null)
            {
                shortsofarnew += entry.ShortName;
            }
            else
            {
                shortsofarnew += entry.LongName;
            }

            //check if entry has a child
            foreach (FileSystemMetaData_Entry4FS childentry in entry.ChildEntries)
            {
                string chkstring = pathsofarnew + @"\" + childentry.LongName;
                if (foldername.Equals(chkstring))
                {
                    // A matching folder that still has children is kept, and the loop carries on
                    // with its siblings.
                    if (childentry.ChildEntries.Count == 0)
                    {
                        // Returning right after Remove means the foreach never moves on over the
                        // changed collection.
                        entry.ChildEntries.Remove(childentry);
                        return true;
                    }                   
                }
                else if (foldername.StartsWith(chkstring))
                {
                    sRetVal = this.RemoveEntry4FS_IfEmpty(childentry, pathsofarnew, shortsofarnew, foldername);
                    if (sRetVal)
                    {
                        if (childentry.ChildEntries.Count == 0)
                        {
                            entry.ChildEntries.Remove(childentry);
                            return true;
                        }
                        return sRetVal;
                    }
                }

            }

           
            return sRetVal;
        }

        /// <summary>
        /// The long name is the package path. The short name comes from the file on disk and is cut
        /// to start at the first "Root\". Example: a short path of "C:\Work\Pkg\Root\VFS\LONGFO~1"
        /// becomes "Root\VFS\LONGFO~1". Without "Root\", the whole short path is used, which is ""
        /// when the lookup fails.
        /// </summary>
        public void AddEmptyFolderToFileSystemMetaData(string packagefile, string diskname)
        {                        
            FileSystemMetaData_Entry4Empty newent = new FileSystemMetaData_Entry4Empty();
            newent.LongName = packagefile;
            
            //double check short
            string shortname = GetShortFileNameFromLong(diskname);
            if (shortname.IndexOf(@"Root\") != -1)
            {
                newent.ShortName = shortname.Substring(shortname.IndexOf(@"Root\"));
            }
            else
            {
                newent.ShortName = shortname;
            }

            this.AddEmptyFolderToFileSystemMetaData(newent);
        }

        /// <summary>
        /// Adds the entry to the first empty container only, without checking for duplicates. If
        /// Empty_List has no container, nothing is added and HasChanged stays as it was.
        /// </summary>
        public void AddEmptyFolderToFileSystemMetaData(FileSystemMetaData_Entry4Empty entry)
        {            
            foreach (FileSystemMetaData_Empty empty in Contents.Empty_List)
            {
                empty.ChildEntries.Add(entry);
                this.HasChanged = true;
                return;              
            }

        }

        /// <summary>
        /// Works like the empty-folder version: the short name is read from disk and cut at
        /// "Root\", and the entry goes into the first opaque container only.
        /// </summary>
        public void AddOpaqueFolderToFileSystemMetaData(string packagefile, string diskname)
        {

            FileSystemMetaData_Entry4Opaque newent = new FileSystemMetaData_Entry4Opaque();
            newent.LongName = packagefile;
            
            string shortname = GetShortFileNameFromLong(diskname);
            if (shortname.IndexOf(@"Root\") != -1)
            {
                shortname = shortname.Substring(shortname.IndexOf(@"Root\"));
            }
            newent.ShortName = shortname;
            foreach (FileSystemMetaData_Opaque opaque in Contents.Opaque_List)
            {
                opaque.ChildEntries.Add(newent);
                this.HasChanged = true;
                break;                
            }

        }

        /// <summary>
        /// Turns an empty folder into an opaque one and reuses the short name found in the empty
        /// list. Neither step sets HasChanged.
        /// </summary>
        public void MoveFolderFromEmptyToOpaqueLists(string packagefile)
        {            
            string shortname = this.RemoveFolderFromEmptyList(packagefile);
            this.AddFolderToOpaqueList(packagefile, shortname);
        }

        private string RemoveFolderFromEmptyList(string packagefile)
        {            
            string sRetVal = this.RemoveFromEmptyList(packagefile);
            return sRetVal;           
        }                  

        /// <summary>
        /// Removes the folder and every entry below it from each empty container. A backslash is
        /// appended to the prefix, so "Root\A" matches "Root\A\B" but not "Root\AB". Matches are
        /// collected first and removed afterward, so the loop never changes the collection it
        /// enumerates. It returns the first non-empty ShortName among the removed entries. If none
        /// has one, it returns the last removed entry's null or empty value, or "" when nothing
        /// matched.
        /// </summary>
        private string RemoveFromEmptyList(string packagefile)
        {
            string shortname = "";

            foreach (FileSystemMetaData_Empty empty in Contents.Empty_List)
            {             
                //make a copy list of entries from the collection
                List<FileSystemMetaData_Entry4Empty> EntriesToRemove = new List<FileSystemMetaData_Entry4Empty>();
                foreach (FileSystemMetaData_Entry4Empty e in empty.ChildEntries)
                {
                    if (e.LongName.Equals(packagefile) || e.LongName.StartsWith(packagefile + @"\"))
                    {
                        EntriesToRemove.Add(e);
                    }
                }

                
                foreach (FileSystemMetaData_Entry4Empty e in EntriesToRemove)
                {
                    if (string.IsNullOrEmpty(shortname))
                    {
                        shortname = e.ShortName;
                    }
                    empty.ChildEntries.Remove(e);                    
                }               
            }

            return shortname;

        }

        /// <summary>
        /// Adds to the first opaque container only. It does not set HasChanged, and nothing is
        /// added when Opaque_List has no container.
        /// </summary>
        private void AddFolderToOpaqueList(string packagefile, string shortname)
        {
            
            FileSystemMetaData_Entry4Opaque newent = new FileSystemMetaData_Entry4Opaque();
            newent.LongName = packagefile;
            newent.ShortName = shortname;
            
            foreach(FileSystemMetaData_Opaque opaque in Contents.Opaque_List)
            {
                opaque.ChildEntries.Add(newent);
                return;
            }

        }

        /// <summary>
        /// Like AddFolderToOpaqueList, but the caller supplies the short name and HasChanged is
        /// set.
        /// </summary>
        public void AddOpacity(string packagefile, string shortname)
        {
            foreach (FileSystemMetaData_Opaque opaque in Contents.Opaque_List)
            {
                FileSystemMetaData_Entry4Opaque newent = new FileSystemMetaData_Entry4Opaque();
                newent.LongName = packagefile;
                newent.ShortName = shortname;

                opaque.ChildEntries.Add(newent);
                this.HasChanged = true;
                break;
            }                    
        }

        /// <summary>
        /// Removes the exact path and its descendants from every opaque container, using the same
        /// backslash-bounded prefix rule as RemoveFromEmptyList. Returns true if anything was
        /// removed. Any exception, for example from an entry with a null LongName, ends the search
        /// and is discarded, so the result only reflects removals made before it.
        /// </summary>
        public bool RemoveOpacity(string packagefile)
        {
            bool sRetVal = false;
            try
            {
                foreach (FileSystemMetaData_Opaque opaque in Contents.Opaque_List)
                {
                    List<FileSystemMetaData_Entry4Opaque> EntriesToRemove = new List<FileSystemMetaData_Entry4Opaque>();

                    //make a copy list of opaque items to remove
                    foreach (FileSystemMetaData_Entry4Opaque opacity in opaque.ChildEntries)
                    {
                        if (opacity.LongName.Equals(packagefile) || opacity.LongName.StartsWith(packagefile + @"\"))
                        {
                            EntriesToRemove.Add(opacity);
                        }
                    }

                    foreach (FileSystemMetaData_Entry4Opaque opacity in EntriesToRemove)
                    {
                        opaque.ChildEntries.Remove(opacity);
                        this.HasChanged = true;
                        sRetVal = true;
                    }
                }

            }
            catch 
            { 

            }

            return sRetVal;
        }

        /// <summary>
        /// Renames a path in all three lists. In the tree, only the node whose full path equals
        /// oldname changes. Opaque entries at oldname or below it are rewritten. In each empty
        /// container, only the first entry exactly equal to oldname changes. The short name is
        /// replaced only when one is supplied and, for opaque and empty entries, only when the
        /// entry already had one.
        /// </summary>
        public void RenameEntriesInFileSystemMetaData(string oldname, string newname, string shortname)
        {
            //search filesystemdata
            foreach (FileSystemMetaData_FileSystem fs in this.Contents.FileSystem_List)
            {
                foreach (FileSystemMetaData_Entry4FS fsentry in fs.ChildEntries)
                {
                    string sofar = ""; 
                    // Each top-level entry starts from an empty path, so the paths compared begin
                    // at its own LongName.
                    this.RenameEntries_Entry4FS(fsentry, sofar, oldname, newname, shortname);
                }
            }

            //search opaquedata
            foreach (FileSystemMetaData_Opaque os in this.Contents.Opaque_List)
            {
                foreach(FileSystemMetaData_Entry4Opaque entry in os.ChildEntries)
                {

                    if(entry.LongName.Equals(oldname))
                    {                        
                        entry.LongName = newname;
                        if(shortname != null && shortname.Length > 0)
                        {
                            if(entry.ShortName != null && entry.ShortName.Length > 0)
                            {
                                entry.ShortName = shortname;
                            }
                        }                       

                        this.HasChanged = true;
                    }
                    else if(entry.LongName.StartsWith(oldname + @"\"))
                    {

                        // Only the leading oldname part is replaced, and the descendant's short
                        // name is left alone. Example: oldname "Root\A", newname "Root\B" and
                        // entry "Root\A\C" give "Root\B\C".
                        string moddedlongname = newname + entry.LongName.Substring(oldname.Length);
                        entry.LongName = moddedlongname;
                        this.HasChanged = true;
                    }
                }
            }

            //search empty data
            foreach (FileSystemMetaData_Empty es in this.Contents.Empty_List)
            {
                foreach(FileSystemMetaData_Entry4Empty entry in es.ChildEntries)
                {
                    // Descendants of oldname in the empty list are not rewritten here.
                    if(oldname.Equals(entry.LongName))
                    {                        
                        entry.LongName = newname;
                        if (shortname != null && shortname.Length > 0)
                        {
                            if (entry.ShortName != null && entry.ShortName.Length > 0)
                            {
                                entry.ShortName = shortname;
                            }
                        }                          
                        
                        this.HasChanged = true;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Swaps an exact short-name value wherever it is found. In the tree, only top-level
        /// entries are checked, not nested ones. Opaque and empty entries with a null ShortName are
        /// skipped. HasChanged is not set.
        /// </summary>
        public void ReplaceFromAllListsEntryShortName(string oldname, string newname)
        {            
            //search filesystemdata
            foreach (FileSystemMetaData_FileSystem fs in Contents.FileSystem_List)
            {
                foreach (FileSystemMetaData_Entry4FS fsentry in fs.ChildEntries)
                {                   
                    if(fsentry.ShortName != null && fsentry.ShortName.Equals(oldname))
                    {
                        fsentry.ShortName = newname;
                    }
                }
            }
            
            //search opaquedata
            foreach (FileSystemMetaData_Opaque opaque in Contents.Opaque_List)
            {
                foreach (FileSystemMetaData_Entry4Opaque entry in opaque.ChildEntries)
                {
                    if (entry.ShortName != null && entry.ShortName.Equals(oldname))
                    {
                        entry.ShortName = newname;
                    }
                }
            }

            //search empty data
            foreach (FileSystemMetaData_Empty empty in Contents.Empty_List)
            {
                foreach (FileSystemMetaData_Entry4Empty entry in empty.ChildEntries)
                {
                    if (entry.ShortName != null && entry.ShortName.Equals(oldname))
                    {
                        entry.ShortName = newname;
                    }
                }
            }
        }

        /// <summary>
        /// pathsofar is a by-value parameter, so appending to it here does not change the path seen
        /// by sibling calls. The walk descends only while oldname lies below the current path.
        /// </summary>
        private void RenameEntries_Entry4FS(FileSystemMetaData_Entry4FS entry, string pathsofar, string oldname, string newname, string shortname)
        {
            if (pathsofar.Length > 0)
            {
                pathsofar += @"\";
            }

            pathsofar += entry.LongName;

            if (pathsofar.Equals(oldname))
            {
                // Only the last segment of newname is stored, so the node is renamed in place and
                // never moved to another parent. Example: "Root\VFS\NewDir" stores "NewDir". With
                // no backslash, LastIndexOf gives -1 and the whole name is kept.
                entry.LongName = newname.Substring(newname.LastIndexOf('\\')+1);
                if (shortname != null && shortname.Length > 0)
                {
                    entry.ShortName = shortname;
                }

                this.HasChanged = true;
                //rename done.
            }
            else if (oldname.StartsWith(pathsofar + @"\"))
            {
                foreach (FileSystemMetaData_Entry4FS child in entry.ChildEntries)
                {
                    this.RenameEntries_Entry4FS(child, pathsofar, oldname, newname, shortname);
                }
            }

        }

        /// <summary>
        /// packagefile is relative to entry at each level: the entry's LongName and the separator
        /// after it are stripped before the children are tried. Example: "Root\VFS\a.txt" at "Root"
        /// becomes "VFS\a.txt". At "VFS" it becomes "a.txt", which equals the child and returns
        /// that leaf's own ShortName, not a full short path.
        /// </summary>
        private string FindShortnameFor(string packagefile, FileSystemMetaData_Entry4FS entry)
        {
            
            string sRetVal = null;

            if (entry.LongName.Equals(packagefile))
            {
                return entry.ShortName;
            }
            else if (packagefile.Length > (entry.LongName.Length + 1))
            {                
                //shorten search string                
                string subpackagefile = packagefile.Substring(entry.LongName.Length + 1);

                foreach (FileSystemMetaData_Entry4FS childentry in entry.ChildEntries)
                {                   
                    if(subpackagefile.StartsWith(childentry.LongName))
                    {                 
                        sRetVal = this.FindShortnameFor(subpackagefile, childentry);
                        if (sRetVal != null)
                        {                         
                            return sRetVal;
                        }                                                
                    }
                }                                
                
            }            
            return null;
            
        }


        /// <summary>
        /// Builds one tree node from an element and recurses into every child element, whatever its
        /// name, until there are no more. Long and Short come from attributes matched by name
        /// suffix. An exception while reading attributes is logged to the event log, and the node
        /// is still returned.
        /// </summary>
        private FileSystemMetaData_Entry4FS ReadIn_DirectoryElement4FS(XElement entryEl)
        {

            //Directory Entry4FS - Recursive until no more children.
            FileSystemMetaData_Entry4FS childentry = new FileSystemMetaData_Entry4FS();

            try
            {
                //entry attributes
                if (entryEl.HasAttributes)
                {

                    
                    foreach (XAttribute att in entryEl.Attributes())
                    {
                        if(att.Name.LocalName.EndsWith(s_Long))
                        {
                            childentry.LongName = att.Value;
                        }
                        if(att.Name.LocalName.EndsWith(s_Short))
                        {
                            childentry.ShortName = att.Value;
                        }
                    }
                    string levelspace = "\n\t\t";
                    for (int inc = 0; inc < level; inc++)
                    {
                        levelspace += "\t";
                    }
                }
            }
            catch (Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "FileSystemMetaData read exception: " + ex.Message, 1);
            }

            //children
            foreach (XElement entry in entryEl.Elements())
            {               
                // level follows the recursion depth: raised before each child and lowered after
                // it.
                level++;
                FileSystemMetaData_Entry4FS grandchild = this.ReadIn_DirectoryElement4FS(entry);
                if(grandchild != null)
                {
                    childentry.ChildEntries.Add(grandchild);
                }               
                level--;
            }            

            return childentry;
        }                 

        /// <summary>
        /// Turns a tree node and, recursively, all its descendants into nested Entry elements in
        /// xmlns. Children keep their order, and null Long or Short values are left out. xmlns must
        /// already be set, as WriteOutFile does before calling this.
        /// </summary>
        private XElement CreatexChild4FS(FileSystemMetaData_Entry4FS childentry)
        {            
            XElement ret = new XElement(xmlns + s_Entry);

            if(childentry.LongName != null)
            {
                ret.Add(new XAttribute(s_Long, childentry.LongName));
            }
            if(childentry.ShortName != null)
            {
                ret.Add(new XAttribute(s_Short, childentry.ShortName));
            }
           
            foreach (FileSystemMetaData_Entry4FS grandchild in childentry.ChildEntries)
            {              
                level++;
                XElement GrandChildel = this.CreatexChild4FS(grandchild);
                ret.Add(GrandChildel);

                string levelspace = "\n\t\t";
                for (int inc = 0; inc < level; inc++)
                {
                    levelspace += "\t";
                }

                level--;
            }            
            return ret;
        }

        /// <summary>
        /// Builds a flat Entry element with the whole path in Long. Null values are left out.
        /// </summary>
        private XElement CreatexChild4Empty(FileSystemMetaData_Entry4Empty childentry)
        {
            XElement ret = new XElement(xmlns + s_Entry);

            if (childentry.LongName != null)
            {
                ret.Add(new XAttribute(s_Long, childentry.LongName));
            }
            if (childentry.ShortName != null)
            {
                ret.Add(new XAttribute(s_Short, childentry.ShortName));
            }

            return ret;
        }

        /// <summary>
        /// Same shape as the empty-directory entry, but for an opaque record.
        /// </summary>
        private XElement CreatexChild4Opaque(FileSystemMetaData_Entry4Opaque childentry)
        {

            XElement ret = new XElement(xmlns + s_Entry);

            if (childentry.LongName != null)
            {
                ret.Add(new XAttribute(s_Long, childentry.LongName));
            }
            if (childentry.ShortName != null)
            {
                ret.Add(new XAttribute(s_Short, childentry.ShortName));
            }

            return ret;
        }

        /// <summary>
        /// Returns the first direct child whose LongName equals name exactly, with case counting,
        /// or null when there is none. Only one level is searched.
        /// </summary>
        private FileSystemMetaData_Entry4FS FindEntry(FileSystemMetaData_Entry4FS current, string name)
        {
            FileSystemMetaData_Entry4FS sRetVal = null;
            foreach(FileSystemMetaData_Entry4FS entry in current.ChildEntries)
            {
                if(entry.LongName.Equals(name))
                {
                    return entry;
                }
            }
            return sRetVal;
        }        
    }
}
