/*
 * Plain data holders for a package's file-system metadata, with FileSystemMetaData_Contents
 * grouping four lists: file-system roots whose entries nest recursively through ChildEntries, flat
 * lists of long/short name entries for the opaque and empty groups, and executables with their own
 * entries. The classes hold no logic. Their constructors and initializers create empty lists, so
 * callers can add items without null checks, while names stay null until set.
 */
using System.Collections.Generic;

namespace RepackageAppV
{
    /// <summary>
    /// Self-referencing: each entry's ChildEntries can hold further entries, forming a tree of any
    /// depth below a FileSystemMetaData_FileSystem.
    /// </summary>
    public class FileSystemMetaData_Entry4FS
    {
        public string LongName { get; set; }
        public string ShortName { get; set; }
        public System.Collections.Generic.List<FileSystemMetaData_Entry4FS> ChildEntries { get; set; }
        public FileSystemMetaData_Entry4FS() 
        {
            LongName = null;
            ShortName = null;
            ChildEntries = new List<FileSystemMetaData_Entry4FS>();
        }
    }
    public class FileSystemMetaData_Entry4Empty
    {
        public string LongName { get; set; }
        public string ShortName { get; set; }
        public FileSystemMetaData_Entry4Empty() 
        {
            LongName = null;
            ShortName = null;
        }
    }
    public class FileSystemMetaData_Entry4Opaque
    {
        public string LongName { get; set; }
        public string ShortName { get; set; }
        public FileSystemMetaData_Entry4Opaque() 
        {
            LongName = null;
            ShortName = null;
        }
    }
    /// <summary>
    /// Top of one tree; its ChildEntries are the first level of the recursive entries.
    /// </summary>
    public class FileSystemMetaData_FileSystem
    {
        public string Root { get; set; }
        public string ShortName { get; set; }
        public System.Collections.Generic.List<FileSystemMetaData_Entry4FS> ChildEntries { get; set; }
        public FileSystemMetaData_FileSystem() 
        {
            Root = null;
            ShortName = null;
            ChildEntries = new List<FileSystemMetaData_Entry4FS>();
        }
    }
    public class FileSystemMetaData_Opaque
    {
        public System.Collections.Generic.List<FileSystemMetaData_Entry4Opaque> ChildEntries { get; set; }
        public FileSystemMetaData_Opaque() 
        {
            ChildEntries = new List<FileSystemMetaData_Entry4Opaque>();
        }
    }
    public class FileSystemMetaData_Empty
    {
        public System.Collections.Generic.List<FileSystemMetaData_Entry4Empty> ChildEntries { get; set; }
        public FileSystemMetaData_Empty() 
        {
            ChildEntries = new List<FileSystemMetaData_Entry4Empty>();
        }
    }
    public class FileSystemMetaData_Executable
    {
        public string Long;
        private List<FileSystemMetaData_ExecucutableEntry> _Entry = new List<FileSystemMetaData_ExecucutableEntry>();
        /// <summary>
        /// The setter replaces the whole backing list, so entries added earlier through the getter
        /// are dropped.
        /// </summary>
        public List<FileSystemMetaData_ExecucutableEntry> Entry { get { return _Entry; } set { this._Entry = value; } }
    }
    public class FileSystemMetaData_ExecucutableEntry
    {
        public string Long;
        /// <summary>
        /// Ordinal is kept as text exactly as supplied, with no numeric parsing here.
        /// </summary>
        public string Ordinal;
    }
    public class FileSystemMetaData_Contents
    {
        public System.Collections.Generic.List<FileSystemMetaData_FileSystem> FileSystem_List = new List<FileSystemMetaData_FileSystem>();
        public System.Collections.Generic.List<FileSystemMetaData_Opaque> Opaque_List = new List<FileSystemMetaData_Opaque>();
        public System.Collections.Generic.List<FileSystemMetaData_Empty> Empty_List = new List<FileSystemMetaData_Empty>();
        public System.Collections.Generic.List<FileSystemMetaData_Executable> StaticDependencyExecutable_List = new List<FileSystemMetaData_Executable>();
    }
}
