/*
 * Loads an offline registry hive through Offreg.dll into an in-memory tree of VRegKey nodes and
 * VRegItem values, and lets callers edit that tree while applying the same edits to the open hive.
 * ReadFile opens the hive, keeps its handle in HiveHandle, takes the first top-level key as
 * TopKey, and WalkReadKeys fills the tree recursively. The M_ methods change the tree and then the
 * hive, opening a key handle by full path for each change and closing it again. WriteFile backs up
 * the file, saves the hive over it and closes the handle, so it comes after ReadFile and every
 * edit. Flag bits above the low type byte of a key's "@" value mark the key as override or delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Runtime.InteropServices;
using System.IO;

// https://docs.microsoft.com/en-us/windows/win32/sysinfo/registry-hive-file-format

/*
 * Class for constructining registry keys whatever offline
 * 
*/
namespace RepackageAppV
{
    /// <summary>
    /// A node of the key tree holding its name, last-write time, parent link, child keys and
    /// values. Key flags are not stored on the node; they are read from the flag bits of its
    /// default value named "@". Methods here change only the tree; VRegClass's M_ methods also
    /// write the hive.
    /// </summary>
    public class VRegKey
    {
        /// <summary>
        /// Keeps only the low byte of a DataType, which holds the base value type; the flag
        /// constants below sit in higher bits of the same word.
        /// </summary>
        private const UInt32 REG_VALUETYPE_MASK = 0xFF;
        private const UInt32 REG_MULTI_SZ = 7;
        /// <summary>
        /// Flag bits on the "@" value's DataType, tested by IsDelete and IsOverride and set by
        /// AddOrFindSubkey.
        /// </summary>
        private const UInt32 REG_ISDELETE = 0x10000;
        private const UInt32 REG_OVERRIDE = 0x40000;

        /// <summary>
        /// IsRootKey stays false and both lists start empty; ReadFile sets IsRootKey only on
        /// TopKey.
        /// </summary>
        public VRegKey(string name, UInt64 timestamp, VRegKey parentkey)
        {
            KeyName = name;
            Timestamp = timestamp;
            ParentKey = parentkey;
        }

        public string KeyName;
        public UInt64 Timestamp;
        public bool IsRootKey;
        public VRegKey ParentKey;
        public List<VRegKey> SubKeys = new List<VRegKey>();
        public List<VRegItem> SubItems = new List<VRegItem>();

        /// <summary>
        /// Built by recursion up to the root, joining names with a backslash: a key "B" under "A"
        /// under root "R" gives "R\A\B". It is recomputed on each read, so changing KeyName or
        /// ParentKey changes the paths of every descendant.
        /// </summary>
        public string FullKeyPath
        {
            get
            {
                if (ParentKey != null)
                    return ParentKey.FullKeyPath + "\\" + KeyName;
                else
                    return KeyName;
            }
        }

        /// <summary>
        /// The root is depth 1 and each level below adds one, so "R\A\B" has depth 3.
        /// </summary>
        public int KeyDepth
        {
            get
            {
                if (ParentKey != null)
                    return ParentKey.KeyDepth + 1;
                else
                    return 1;
            }
        }

        /// <summary>
        /// True if a value named exactly "@" (case-sensitive here) carries the override bit; a key
        /// without an "@" value reads as false.
        /// </summary>
        public bool IsOverride
        {
            get
            {
                if (SubItems.Count > 0)
                {
                    foreach (VRegItem tmp in SubItems)
                    {
                        if (tmp.Name.Equals("@"))
                            if ((tmp.DataType & REG_OVERRIDE) != 0)
                                return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same rule as IsOverride but for the delete bit; a key can report both flags at once.
        /// </summary>
        public bool IsDelete
        {
            get
            {
                if (SubItems.Count > 0)
                {
                    foreach (VRegItem tmp in SubItems)
                    {
                        if (tmp.Name.Equals("@"))
                            if ((tmp.DataType & REG_ISDELETE) != 0)
                                return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The getter returns "" when the "@" value's base type is REG_NONE, its decoded text for
        /// REG_SZ, REG_EXPAND_SZ or REG_MULTI_SZ, and null when no "@" value exists or it has
        /// another type. The setter replaces Data only for a string-typed "@" value and does
        /// nothing otherwise; flag bits in DataType are kept.
        /// </summary>
        public String DefaultValueString
        {
            get
            {
                foreach (VRegItem tmp in SubItems)
                {
                    if (tmp.Name.Equals("@"))
                    {
                        if ((tmp.DataType & REG_VALUETYPE_MASK) == StaticClass.REG_NONE)
                            return "";
                        else if ((tmp.DataType & REG_VALUETYPE_MASK) == StaticClass.REG_SZ || (tmp.DataType & REG_VALUETYPE_MASK) == StaticClass.REG_EXPAND_SZ || (tmp.DataType & REG_VALUETYPE_MASK) == REG_MULTI_SZ)
                            return StaticClass.Reg_DataArrayToString(tmp.Data);
                    }
                }
                return null;
            }
            set
            {
                foreach (VRegItem tmp in SubItems)
                {
                    if (tmp.Name.Equals("@"))
                    {
                        if ((tmp.DataType & REG_VALUETYPE_MASK) == StaticClass.REG_NONE)
                            return;
                        else if ((tmp.DataType & REG_VALUETYPE_MASK) == StaticClass.REG_SZ || (tmp.DataType & REG_VALUETYPE_MASK) == StaticClass.REG_EXPAND_SZ || (tmp.DataType & REG_VALUETYPE_MASK) == REG_MULTI_SZ)
                            tmp.Data = StaticClass.Reg_StringToDataArray(value);
                    }
                }
            }
        }

        /// <summary>
        /// Lookup is case-insensitive and an empty name means "@" through FindSubItem. An existing
        /// value is turned into plain REG_SZ by SetSzValue, which drops any flag bits it had; a new
        /// value is REG_SZ with its length taken from the encoded bytes.
        /// </summary>
        public VRegItem AddOrUpdateSubItem(string name, string value)
        {
            VRegItem i = FindSubItem(name);
            if (i != null)
            {
                i.SetSzValue(value);
                return i;
            }
            else
            {
                Byte[] b = StaticClass.Reg_StringToDataArray(value);
                i = new VRegItem(name, StaticClass.REG_SZ, b, (UInt32)b.Length, this);
                SubItems.Add(i);
                return i;
            }
        }

        /// <summary>
        /// When a new value is created its DataLen is taken from data.Length, so data must not be
        /// null; when an existing value is updated, the datalen argument is stored as given.
        /// </summary>
        public VRegItem AddOrUpdateSubItem(string name, UInt32 datatype, Byte[] data, UInt32 datalen)
        {
            VRegItem i = FindSubItem(name);
            if (i != null)
            {
                i.SetValue(datatype, data, datalen);
                return i;
            }
            else
            {
                i = new VRegItem(name, datatype, data, (UInt32)data.Length, this);
                SubItems.Add(i);
                return i;
            }
        }

        /// <summary>
        /// Lookup is case-insensitive. A new key gets the current UTC file time and an empty "@"
        /// REG_SZ value carrying the requested flags; an existing key is returned as it is, with
        /// its flags unchanged.
        /// </summary>
        public VRegKey AddOrFindSubkey(string name, bool isOverride, bool isDelete)
        {
            VRegKey k = FindSubkey(name);
            if (k == null)
            {
                k = new VRegKey(name, (UInt64)DateTime.Now.ToFileTimeUtc(), this);
                VRegItem i = k.AddOrUpdateSubItem("@", "");
                // The mask keeps the base type set by AddOrUpdateSubItem and clears any flag bits
                // before the requested ones are ORed in.
                i.DataType &= REG_VALUETYPE_MASK;
                if (isOverride)
                    i.DataType |= REG_OVERRIDE;
                if (isDelete)
                    i.DataType |= REG_ISDELETE;
                SubKeys.Add(k);
            }
            return k;
        }

        /// <summary>
        /// Compares only direct children, case-insensitively through ToUpper; the first match wins
        /// and null means none.
        /// </summary>
        public VRegKey FindSubkey(string name)
        {
            foreach (VRegKey tmp in SubKeys)
            {
                if (tmp.KeyName.ToUpper().Equals(name.ToUpper()))
                    return tmp;
            }
            return null;
        }

        /// <summary>
        /// An empty name maps to "@", matching how VRegItem's constructor names the default value.
        /// </summary>
        public VRegItem FindSubItem(string name)
        {
            if (name.Length == 0)
                name = "@";
            foreach (VRegItem tmp in SubItems)
            {
                if (tmp.Name.ToUpper().Equals(name.ToUpper()))
                    return tmp;
            }
            return null;
        }

        /// <summary>
        /// Counts every value and key below this key, not the key itself: a key with 2 values and
        /// one subkey holding 3 values gives 2 + 1 + 3 = 6.
        /// </summary>
        public int TotalSubKeysAndItems()
        {
            int Total = SubItems.Count() + SubKeys.Count();
            foreach (VRegKey tmp in SubKeys)
            {
                Total += tmp.TotalSubKeysAndItems();
            }
            return Total;
        }
    }

    /// <summary>
    /// One registry value: its name, the raw type word including flag bits, raw bytes, length and
    /// owning key. Data and DataLen are set separately, so callers keep them consistent; ReadFile
    /// sets both from the enumerated size.
    /// </summary>
    public class VRegItem
    {
        /// <summary>
        /// Flag bit on an item's DataType; IsDelete tests it, and the counters in VRegClass use it
        /// to split values into deletion and normal values.
        /// </summary>
        private const UInt32 REG_MERGEDELETE = 0x20000;

        /// <summary>
        /// An empty name is stored as "@", so the default value always has that name in the tree;
        /// the M_ methods turn it back into "" when calling Offreg. The array reference is stored
        /// without copying.
        /// </summary>
        public VRegItem(string name, UInt32 datatype, Byte[] data, UInt32 datalen, VRegKey parentkey)
        {
            if (name.Length > 0)
                Name = name;
            else
                Name = "@";
            DataType = datatype;
            Data = data;
            DataLen = datalen;
            ParentKey = parentkey;
        }

        public string Name;
        public UInt32 DataType;
        public Byte[] Data;
        public UInt32 DataLen;
        public VRegKey ParentKey;

        /// <summary>
        /// Parent path plus a backslash plus the name, for example "R\A\@" for a default value.
        /// </summary>
        public string FullValueName
        {
            get
            {
                if (ParentKey != null)
                    return ParentKey.FullKeyPath + "\\" + Name;
                else
                    return Name;
            }
        }

        public bool IsDelete
        {
            get
            {
                if ((DataType & REG_MERGEDELETE) != 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Four zero bytes, or empty Data, give "". Otherwise the bytes are decoded as UTF-16
        /// without the last two (one terminating character), then one more trailing NUL is removed
        /// if present: "ab" followed by two NULs (8 bytes) decodes the first 6 bytes to "ab\0" and
        /// returns "ab". Any exception while decoding is swallowed and yields "".
        /// </summary>
        public string GetSzValue
        {
            get
            {
                string s = "";
                if (Data.Length == 4 && Data[0] == 0 && Data[1] == 0 && Data[2] == 0 && Data[3] == 0)
                    return "";
                else if (Data.Length != 0)
                {
                    try
                    {
                        s = Encoding.Unicode.GetString(Data, 0, Data.Length - 2);
                        if (s.EndsWith("\0"))
                        {
                            s = s.Substring(0, s.Length - 1);
                        }
                    }
                    catch { }
                }
                return s;
            }
        }

        /// <summary>
        /// Overwrites the type with plain REG_SZ, clearing flag bits, and takes the length from the
        /// encoded bytes. Only the tree changes.
        /// </summary>
        public void SetSzValue(string s)
        {
            Byte[] b = StaticClass.Reg_StringToDataArray(s);
            DataType = StaticClass.REG_SZ;
            Data = b;
            DataLen = (UInt32)b.Length;
        }

        /// <summary>
        /// Stores all three as given, with no copy and no check that datalen matches data.
        /// </summary>
        public void SetValue(UInt32 datatype, Byte[] data, UInt32 datalen)
        {
            DataType = datatype;
            Data = data;
            DataLen = datalen;
        }
    }

    /// <summary>
    /// Owns the open hive handle and the tree read from it. The expected order is ReadFile, then
    /// any M_ edits, then WriteFile. The five counters are computed lazily from the tree on first
    /// use.
    /// </summary>
    public class VRegClass
    {
        /// <summary>
        /// ERROR_MORE_DATA is the Win32 status OREnumValue returns when the data buffer is too
        /// small; WalkReadKeys uses it to size a second call. REG_MAX_KEY_LEN is the character
        /// capacity given to name buffers.
        /// </summary>
        private const UInt32 REG_VALUETYPE_MASK = 0xFF;
        private const UInt32 REG_MULTI_SZ = 7;
        private const UInt32 REG_MAX_KEY_LEN = 2048;
        private const UInt32 ERROR_MORE_DATA = 234;

        /// <summary>
        /// Root of the tree, set by ReadFile from the first enumerated top-level key; null before
        /// reading and after Clear, and FindKey then returns null.
        /// </summary>
        public VRegKey TopKey;
        /// <summary>
        /// Flat list of keys filled by ReadFile and pruned by M_DeleteKey and Clear; keys added
        /// through the M_ methods are not put in it, and lookups use the tree instead.
        /// </summary>
        List<VRegKey> RegKeyList = new List<VRegKey>();
        /// <summary>
        /// Zero until ReadFile opens a hive; every M_ method and WriteFile pass it to Offreg, and
        /// after WriteFile it refers to a closed hive.
        /// </summary>
        IntPtr HiveHandle = new IntPtr(0);
        /// <summary>
        /// Version numbers passed to ORSaveHive by WriteFile.
        /// </summary>
        UInt32 MajorVersion = 5;
        UInt32 MinorVersion = 2;

        /// <summary>
        /// Filled by CountRegistryStuff on the first getter read while _GetCountersNeeded is true.
        /// M_ edits do not reset the flag, so the counts reflect the tree at the time of the first
        /// read; only Clear zeroes them and asks for a new count.
        /// </summary>
        private int _Count_OfMergeKeys;
        private int _Count_OfOverrideKeys;
        private int _Count_OfDeletionKeys;
        private int _Count_OfValues;
        private int _Count_OfDeletionValues;
        private bool _GetCountersNeeded = true;

        /// <summary>
        /// Offreg.dll imports; each returns a Win32 status where 0 means success, which is how
        /// callers in this class test them.
        /// </summary>
        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 OROpenHive(string RegHiveFile, out IntPtr HiveHandle);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORGetVersion(out UInt32 majorversion, out UInt32 minorversion);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORCloseHive(IntPtr KeyHandle);

        /// <summary>
        /// The caller passes the name buffer's capacity in keynameLen and gets back the name
        /// length; the class buffer is passed as null with length 0.
        /// </summary>
        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 OREnumKey(IntPtr HiveHandle, UInt32 Index, [MarshalAs(UnmanagedType.LPWStr), Out] StringBuilder KeyName, ref UInt32 keynameLen, [MarshalAs(UnmanagedType.LPWStr), Out] StringBuilder ClassName, ref UInt32 classnameLen, ref UInt64 timestamp);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 OROpenKey(IntPtr Handle, string KeyName, out IntPtr KeyHandle);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORDeleteKey(IntPtr ParentHandle, string KeyName);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORCloseKey(IntPtr KeyHandle);

        /// <summary>
        /// Passing a null data buffer with dataLen 0 lets the caller learn the required size before
        /// a second call.
        /// </summary>
        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 OREnumValue(IntPtr HiveHandle, UInt32 Index, [MarshalAs(UnmanagedType.LPWStr), Out] StringBuilder ValueName, ref UInt32 valuenameLen, ref UInt32 valuetype, Byte[] data, ref UInt32 dataLen);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORDeleteValue(IntPtr Handle, string name);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORCreateHive(out IntPtr HiveHandle);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORSaveHive(IntPtr HiveHandle, string Filename, UInt32 MajorVersion, UInt32 Minorversion);

        //
        // DWORD ORCreateKey(
        //[in]  ORHKEY    Handle,
        //[in]  LPCWSTR   SubKey,
        //[in]  LPWSTR    Class, 
        //[in]  DWORD     Options,
        //[in, optional]  PSECURITY_DESCRIPTOR    SecurityDescriptor,
        //[out]   PORHKEY KeyHandle,
        //[out]   LPDWORD Disposition
        //);
        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORCreateKey(IntPtr HiveHandle, string KeyName, string ClassName, UInt32 dwOptions, [Optional, MarshalAs(UnmanagedType.LPArray), In] Byte[] pSecurityDescriptor, out IntPtr KeyHandle, ref UInt32 dwDisposition);

        [DllImport("Offreg.dll", SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        static extern UInt32 ORSetValue(IntPtr HiveHandle, [In] string ValueName, [In] UInt32 dwType, [In] Byte[] data, [In] UInt32 dataLen);

        public VRegClass()
        {
        }

        /// <summary>
        /// All five getters share the single count made on the first read of any of them.
        /// </summary>
        public int GetCountOfMergeKeys
        {
            get
            {
                if (_GetCountersNeeded)
                {
                    CountRegistryStuff();
                }
                return _Count_OfMergeKeys;
            }
        }

        public int GetCountOfOverrideKeys
        {
            get
            {
                if (_GetCountersNeeded)
                {
                    CountRegistryStuff();
                }
                return _Count_OfOverrideKeys;
            }
        }

        public int GetCountOfDeletionKeys
        {
            get
            {
                if (_GetCountersNeeded)
                {
                    CountRegistryStuff();
                }
                return _Count_OfDeletionKeys;
            }
        }

        public int GetCountOfValues
        {
            get
            {
                if (_GetCountersNeeded)
                {
                    CountRegistryStuff();
                }
                return _Count_OfValues;
            }
        }

        public int GetCountOfDeletionValues
        {
            get
            {
                if (_GetCountersNeeded)
                {
                    CountRegistryStuff();
                }
                return _Count_OfDeletionValues;
            }
        }

        /// <summary>
        /// Drops the tree and zeroes the counters so the next getter read counts again; HiveHandle
        /// is left untouched.
        /// </summary>
        public void Clear()
        {
            RegKeyList.Clear();
            TopKey = null;

            _GetCountersNeeded = true;
            _Count_OfMergeKeys = 0;
            _Count_OfOverrideKeys = 0;
            _Count_OfDeletionKeys = 0;
            _Count_OfValues = 0;
            _Count_OfDeletionValues = 0;
        }

        /// <summary>
        /// Matches the full path case-insensitively starting at TopKey, so the path must begin with
        /// the root key's name.
        /// </summary>
        public VRegKey FindKey(string name)
        {
            if (TopKey != null)
            {
                return FindKeyRecursive(TopKey, name);
            }
            return null;
        }

        /// <summary>
        /// The item name is compared case-insensitively, but unlike FindSubItem an empty itemname
        /// is not mapped to "@".
        /// </summary>
        public VRegItem FindItem(string keyname, string itemname)
        {
            VRegKey k = FindKey(keyname);
            if (k != null)
            {
                foreach (VRegItem tmp in k.SubItems)
                {
                    if (tmp.Name.ToUpper().Equals(itemname.ToUpper()))
                        return tmp;
                }
            }
            return null;
        }

        /// <summary>
        /// Descends only into keys whose full path is a textual prefix of the name, pruning other
        /// branches: searching "R\A\B" visits R, then A, and skips "R\C".
        /// </summary>
        internal VRegKey FindKeyRecursive(VRegKey cKey, string name)
        {
            if (name.ToUpper().Equals(cKey.FullKeyPath.ToUpper()))
                return cKey;
            else if (name.ToUpper().StartsWith(cKey.FullKeyPath.ToUpper()))
            {
                foreach (VRegKey tmp in cKey.SubKeys)
                {
                    VRegKey r = FindKeyRecursive(tmp, name);
                    if (r != null)
                    {
                        return r;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Splits at the last backslash, finds or recursively creates the parent, then finds or
        /// adds the child, changing only the tree. With only R present, "R\A\B" creates A, then B,
        /// and each newly created ancestor gets the same flags. The child check here is
        /// case-sensitive, and AddOrFindSubkey then finds a child differing only in case.
        /// </summary>
        public VRegKey AddOrReturnKey(string name, bool isOverride, bool isDelete)
        {
            string parent = name.Substring(0, name.LastIndexOf("\\"));
            string child = name.Substring(parent.Length + 1);
            VRegKey p = FindKey(parent);
            if (p == null)
                p = AddOrReturnKey(parent, isOverride, isDelete);
            foreach(VRegKey tmp in p.SubKeys)
            {
                if (tmp.KeyName.Equals(child))
                    return tmp;
            }
            return p.AddOrFindSubkey(child, isOverride, isDelete);
        }

        /// <summary>
        /// Returns an existing direct child with the same case-sensitive name without touching the
        /// hive. Otherwise adds a new node and creates the key in the hive under the parent's
        /// handle when its full path cannot be opened. The new key gets no "@" value and no flags,
        /// unlike AddOrFindSubkey.
        /// </summary>
        public VRegKey M_AddKey(VRegKey parentkey, string name)
        {
            VRegKey t = null;
            if (parentkey.SubKeys != null)
            {
                foreach (VRegKey k in parentkey.SubKeys)
                {
                    if (k.KeyName.Equals(name))
                        return k;
                }
            }
            t = new VRegKey(name, (UInt64)DateTime.Now.ToFileTimeUtc(), parentkey);
            parentkey.SubKeys.Add(t);
            // Zero if the parent's full path cannot be opened in the hive.
            IntPtr p = GetOrKeyHandle(parentkey);
            IntPtr h;
            // A non-zero status means the key is not in the hive yet, so it is created.
            if (OROpenKey(HiveHandle, t.FullKeyPath, out h) != 0)
            {
                UInt32 options = 0;
                UInt32 Disposition = 0;
                IntPtr keyhandle;
                if (ORCreateKey(p, name, null, options, null, out keyhandle, ref Disposition) == 0)
                {
                    ORCloseKey(keyhandle);
                }
            }
            ORCloseKey(p);
            return t;
        }

        /// <summary>
        /// Keeps tree and hive in step: when the path is not in the tree, AddOrReturnKey builds the
        /// missing nodes and i_ORCreateKeyPathRecursive creates every missing hive key along the
        /// path. A key already in the tree is returned without touching the hive or its flags.
        /// </summary>
        public VRegKey M_AddOrReturnKey(string FullPathKey, bool isOverride, bool isDelete)
        {
            VRegKey t = FindKey(FullPathKey);
            if (t == null)
            {
                t = AddOrReturnKey(FullPathKey, isOverride, isDelete);
                IntPtr h = i_ORCreateKeyPathRecursive(FullPathKey);
                ORCloseKey(h);
            }
            return t;
        }

        /// <summary>
        /// Returns an open handle for the path, creating missing keys from the deepest existing
        /// ancestor downward. Each parent handle is closed after its child is created, so only the
        /// returned handle is left for the caller to close. A path with no backslash that cannot be
        /// opened gives a zero handle, and ORCreateKey's status is not checked.
        /// </summary>
        private IntPtr i_ORCreateKeyPathRecursive(string path)
        {
            IntPtr h = new IntPtr(0);
            if (OROpenKey(HiveHandle, path, out h) == 0)
            {
                return h;
            }
            if (path.Contains('\\'))
            {
                string parent = path.Substring(0, path.LastIndexOf('\\'));
                string child = path.Substring(parent.Length + 1);
                IntPtr parenthandle = i_ORCreateKeyPathRecursive(parent);
                UInt32 options = 0;
                UInt32 Disposition = 0;
                IntPtr keyhandle;
                UInt32 result = ORCreateKey(parenthandle, child, null, options, null, out keyhandle, ref Disposition);
                ORCloseKey(parenthandle);
                return keyhandle;
            }
            return new IntPtr(0);
        }

        /// <summary>
        /// Replaces the last path segment: renaming "R\A\Old" to "New" gives "R\A\New". The whole
        /// subtree with its values and flags is copied there, then the old key is removed from tree
        /// and hive.
        /// </summary>
        public VRegKey M_RenameKey(VRegKey oldkey, string newname)
        {
            string newpath = oldkey.FullKeyPath.Substring(0, oldkey.FullKeyPath.LastIndexOf('\\')) + "\\" + newname;
            VRegKey n = M_CopyKey(oldkey, newpath);
            M_DeleteKey(oldkey);
            return n;
        }

        /// <summary>
        /// Removes values first, then subkeys depth-first, then the key itself from hive and tree.
        /// ParentKey must be non-null, so the root cannot go through here.
        /// </summary>
        public void M_DeleteKey(VRegKey key)
        {
            // Copies are taken because M_DeleteItem and the recursive call remove entries from the
            // lists being walked, and changing a list inside its own foreach throws.
            List<VRegItem> items = new List<VRegItem>();
            foreach (VRegItem item in key.SubItems)
                items.Add(item);
            foreach (VRegItem tmp in items)
            {
                M_DeleteItem(tmp);
                key.SubItems.Remove(tmp);
            }

            List<VRegKey> keys = new List<VRegKey>();
            foreach (VRegKey k in key.SubKeys)
                keys.Add(k);
            foreach (VRegKey tmp in keys)
            {
                M_DeleteKey(tmp);
                key.SubKeys.Remove(tmp);
            }

            IntPtr p = GetOrKeyHandle(key.ParentKey);
            ORDeleteKey(p, key.KeyName);
            ORCloseKey(p);
            RegKeyList.Remove(key);
            key.ParentKey.SubKeys.Remove(key);
        }

        /// <summary>
        /// Copies subkeys through M_AddKey, reusing same-named children of the target, then copies
        /// values, overwriting same-named ones; flag bits travel inside DataType.
        /// </summary>
        public void M_CopyKey(VRegKey from, VRegKey to)
        {
            foreach (VRegKey tmp in from.SubKeys)
            {
                VRegKey newkey = M_AddKey(to, tmp.KeyName);
                M_CopyKey(tmp, newkey);
            }
            foreach (VRegItem item in from.SubItems)
            {
                M_AddOrUpdateItem(to, item.Name, item.DataType, item.Data, item.DataLen);
            }
        }

        /// <summary>
        /// Creates the target with the source's flags, then for each subkey creates the matching
        /// path with that subkey's flags and recurses; the recursive call finds that path already
        /// in the tree. Values are copied into the target last, and the target key is returned.
        /// </summary>
        public VRegKey M_CopyKey(VRegKey fromKey, string ToFullPath)
        {
            VRegKey ParentRegKey = M_AddOrReturnKey(ToFullPath, fromKey.IsOverride, fromKey.IsDelete);
            foreach (VRegKey tmpRegKey in fromKey.SubKeys)
            {
                string new_path = ToFullPath + "\\" + tmpRegKey.KeyName;
                VRegKey new_regkey = M_AddOrReturnKey(new_path, tmpRegKey.IsOverride, tmpRegKey.IsDelete);
                M_CopyKey(tmpRegKey, new_regkey.FullKeyPath);
            }
            foreach (VRegItem tmpitem in fromKey.SubItems)
            {
                M_AddOrUpdateItem(ParentRegKey, tmpitem.Name, tmpitem.DataType, tmpitem.Data, tmpitem.DataLen);
            }
            return ParentRegKey;
        }

        /// <summary>
        /// Stores the string as REG_SZ, encoded as the other string helpers encode it.
        /// </summary>
        public VRegItem M_AddOrUpdateItem(VRegKey parentkey, string name, string value)
        {
            Byte[] datav = StaticClass.Reg_StringToDataArray(value);
            return M_AddOrUpdateItem(parentkey, name, StaticClass.REG_SZ, datav, (UInt32)datav.Length);
        }

        /// <summary>
        /// Updates the tree first, then writes the same value to the hive, mapping "@" to "" for
        /// the default value. If the key cannot be opened the handle is zero, ORSetValue's status
        /// is ignored, and only the tree holds the change.
        /// </summary>
        public VRegItem M_AddOrUpdateItem(VRegKey parentkey, string name, UInt32 datatype, Byte[] data, UInt32 datalen)
        {
            VRegItem i = parentkey.AddOrUpdateSubItem(name, datatype, data, datalen);
            IntPtr p = GetOrKeyHandle(parentkey);
            if (name.Equals("@"))
                ORSetValue(p, "", datatype, data, datalen);
            else
                ORSetValue(p, name, datatype, data, datalen);
            ORCloseKey(p);
            return i;
        }

        /// <summary>
        /// Adds a value with the new name and the same type and data, then deletes the old one; a
        /// value already under the new name is overwritten. A null item or the "@" default value is
        /// returned unchanged.
        /// </summary>
        public VRegItem M_RenameItem(VRegItem olditem, string newname)
        {
            if (olditem != null)
            {
                if (!olditem.Name.Equals("@"))
                {
                    VRegItem t = M_AddOrUpdateItem(olditem.ParentKey, newname, olditem.DataType, olditem.Data, olditem.DataLen);
                    M_DeleteItem(olditem);
                    return t;
                }
            }
            return olditem;
        }

        /// <summary>
        /// Deletes the value from the hive, the default value as "", and from its key's SubItems.
        /// </summary>
        public void M_DeleteItem(VRegItem item)
        {
            IntPtr p = GetOrKeyHandle(item.ParentKey);
            if (item.Name != "@")
                ORDeleteValue(p, item.Name);
            else
                ORDeleteValue(p, "");
            item.ParentKey.SubItems.Remove(item);
            ORCloseKey(p);
        }

        /// <summary>
        /// Both strings are encoded as stored string values are, so the comparison below is
        /// byte-exact; returns how many values were replaced across the tree. TopKey must be set.
        /// </summary>
        public int M_ReplaceFromStringValues(string oldvalue, string newvalue)
        {
            Byte[] oldv = StaticClass.Reg_StringToDataArray(oldvalue);
            Byte[] newv = StaticClass.Reg_StringToDataArray(newvalue);
            return ReplaceFromStringValuesRecursive(TopKey, oldv, newv);
        }

        /// <summary>
        /// Only REG_SZ, REG_EXPAND_SZ and REG_MULTI_SZ values whose whole data equals the old bytes
        /// match, not substrings: old text "C:\App" matches only a value holding exactly that. A
        /// match is rewritten in tree and hive with its DataType kept. The update changes the
        /// existing item in place, so SubItems is not altered during the loop.
        /// </summary>
        internal int ReplaceFromStringValuesRecursive(VRegKey cKey, Byte[] dataold, Byte[] datanew)
        {
            int count = 0;
            foreach (VRegItem value in cKey.SubItems)
            {
                if ((value.DataType & REG_VALUETYPE_MASK) == StaticClass.REG_SZ || (value.DataType & REG_VALUETYPE_MASK) == StaticClass.REG_EXPAND_SZ || (value.DataType & REG_VALUETYPE_MASK) == REG_MULTI_SZ)
                {
                    if (value.DataLen == dataold.Length)
                    {
                        bool b = true;
                        for (int i = 0; i < value.DataLen; i++)
                        {
                            if (value.Data[i] != dataold[i])
                            {
                                b = false;
                                break;
                            }
                        }
                        if (b)
                        {
                            M_AddOrUpdateItem(cKey, value.Name, value.DataType, datanew, (UInt32)datanew.Length);
                            count++;
                        }
                    }
                }
            }
            foreach (VRegKey tmp in cKey.SubKeys)
            {
                count += ReplaceFromStringValuesRecursive(tmp, dataold, datanew);
            }
            return count;
        }

        /// <summary>
        /// Opens a key by full path from the hive handle; returns zero on failure, and the caller
        /// closes the handle.
        /// </summary>
        IntPtr GetOrKeyHandle(VRegKey key)
        {
            IntPtr p = new IntPtr(0);
            if (OROpenKey(HiveHandle, key.FullKeyPath, out p) == 0)
            {
                return p;
            }
            return new IntPtr(0);
        }
        
        /// <summary>
        /// Counts once from TopKey, which must be set.
        /// </summary>
        void CountRegistryStuff()
        {
            RecursiveCountRegistryStuff(TopKey);
            _GetCountersNeeded = false;
        }
        
        /// <summary>
        /// Values are split by IsDelete; subkeys are checked for delete first, then override, else
        /// counted as merge, so a key with both flags counts as deletion. The root key itself is
        /// not classified.
        /// </summary>
        void RecursiveCountRegistryStuff(VRegKey key)
        {
            foreach (VRegItem item in key.SubItems)
            {
                if (item.IsDelete)
                    _Count_OfDeletionValues++;
                else
                    _Count_OfValues++;
            }

            foreach (VRegKey k in key.SubKeys)
            {
                if (k.IsDelete)
                    _Count_OfDeletionKeys++;
                else if (k.IsOverride)
                    _Count_OfOverrideKeys++;
                else
                    _Count_OfMergeKeys++;
                RecursiveCountRegistryStuff(k);
            }
        }

        /// <summary>
        /// Keeps the opened handle in HiveHandle for the M_ methods and WriteFile. Only the first
        /// top-level key (index 0) is read and becomes TopKey; any failing step silently leaves
        /// TopKey unset.
        /// </summary>
        public void ReadFile(string filename)
        {
            // open
            UInt32 result = OROpenHive(filename, out HiveHandle);
            if (result == 0)
            {
                UInt32 lpcKeyNameLen = REG_MAX_KEY_LEN;
                UInt32 index = 0;
                StringBuilder lpszName = new StringBuilder((int)lpcKeyNameLen);
                UInt32 lpcClassLen = 0;
                UInt64 lpftLastWriteTime = 0;
                // call enumkeys to get top level key
                result = OREnumKey(HiveHandle, index, lpszName, ref lpcKeyNameLen, null, ref lpcClassLen, ref lpftLastWriteTime);
                if (result == 0)
                {
                    TopKey = new VRegKey(lpszName.ToString(), lpftLastWriteTime, null);
                    TopKey.IsRootKey = true;
                    RegKeyList.Add(TopKey);
                    IntPtr p;
                    result = OROpenKey(HiveHandle, TopKey.KeyName, out p);
                    if (result == 0)
                    {
                        WalkReadKeys(TopKey, p);
                        ORCloseKey(p);
                    }
                }
            }
        }

        /// <summary>
        /// Enumerates subkeys by index until a non-zero status ends the list, recursing into each
        /// and closing its handle afterwards, then enumerates values the same way.
        /// </summary>
        private void WalkReadKeys(VRegKey ParentKey, IntPtr ParentKeyHandle)
        {
            UInt32 lpcKeyNameLen;
            UInt32 lpcClassLen;
            UInt64 lpftLastWriteTime;
            UInt32 result = 0;
            UInt32 index = 0;
            while (result == 0)
            {
                // Reset each pass because OREnumKey overwrites the capacity with the returned name
                // length.
                lpcKeyNameLen = REG_MAX_KEY_LEN;
                StringBuilder lpszName = new StringBuilder((int)lpcKeyNameLen);
                lpcClassLen = 0;
                lpftLastWriteTime = 0;
                result = OREnumKey(ParentKeyHandle, index, lpszName, ref lpcKeyNameLen, null, ref lpcClassLen, ref lpftLastWriteTime);
                if (result == 0)
                {
                    VRegKey RegA = new VRegKey(lpszName.ToString(), lpftLastWriteTime, ParentKey);
                    RegKeyList.Add(RegA);
                    ParentKey.SubKeys.Add(RegA);
                    IntPtr KA;
                    // Since result is the loop condition, failing to open a subkey also ends the
                    // subkey loop for this parent.
                    result = OROpenKey(ParentKeyHandle, RegA.KeyName, out KA);
                    if (result == 0)
                    {
                        WalkReadKeys(RegA, KA);
                        ORCloseKey(KA);
                    }
                }
                index++;
            }

            index = 0;
            result = 0;
            while (result == 0)
            {
                UInt32 ValueNameLen = REG_MAX_KEY_LEN;
                StringBuilder ValueName = new StringBuilder((int)ValueNameLen);
                UInt32 ValueType = 0;
                UInt32 DataLen = 0;
                byte[] data = null;
                // The first call, with a null buffer, only reports the needed DataLen; both
                // ERROR_MORE_DATA and 0 carry that size. The second call uses an exact-size buffer
                // and a fresh name buffer.
                result = OREnumValue(ParentKeyHandle, index, ValueName, ref ValueNameLen, ref ValueType, data, ref DataLen);
                if (result == ERROR_MORE_DATA || result == 0)
                {
                    data = new byte[DataLen];
                    // Reset because the first call overwrote the length with the name's actual
                    // length.
                    ValueNameLen = REG_MAX_KEY_LEN;
                    ValueName = new StringBuilder((int)ValueNameLen);
                    result = OREnumValue(ParentKeyHandle, index, ValueName, ref ValueNameLen, ref ValueType, data, ref DataLen);
                    if (result == 0)
                    {
                        VRegItem Value1 = new VRegItem(ValueName.ToString(), ValueType, data, DataLen, ParentKey);
                        ParentKey.SubItems.Add(Value1);
                    }
                }

                index++;
            }
        }

        /// <summary>
        /// The backup name replaces ".dat" with ".bak.dat", so "User.dat" gives "User.bak.dat". An
        /// old backup is deleted, the file, which must exist, is copied to it and deleted so the
        /// save can create the file under its name, and the hive is then closed.
        /// </summary>
        public void WriteFile(string filename)
        {
            // backup the original Registry
            string bakfilename = filename.Replace(".dat", ".bak.dat");
            FileInfo bakfile = new FileInfo(bakfilename);
            if (bakfile.Exists)
                bakfile.Delete();
            FileInfo fileInfo = new FileInfo(filename);
            fileInfo.CopyTo(bakfilename);
            fileInfo.Delete();

            ORSaveHive(HiveHandle, filename, MajorVersion, MinorVersion);
            ORCloseHive(HiveHandle);
        }

        /// <summary>
        /// Writes a tree into a hive under parent_handle: creates each subkey, recurses with its
        /// handle, then sets values, writing "@" as "". A failed key creation skips that subtree,
        /// and value statuses are ignored.
        /// </summary>
        internal void WalkWriteKeys(VRegKey parent_key, IntPtr parent_handle)
        {
            foreach (VRegKey SubKey in parent_key.SubKeys)
            {
                UInt32 options = 0;
                UInt32 Disposition = 0;
                UInt32 result;
                IntPtr KA;
                result = ORCreateKey(parent_handle, SubKey.KeyName, null, options, null, out KA, ref Disposition);
                if (result == 0)
                {
                    WalkWriteKeys(SubKey, KA);
                    ORCloseKey(KA);
                }
            }

            foreach (VRegItem item in parent_key.SubItems)
            {
                UInt32 result;
                if (item.Name.Equals("@"))
                    result = ORSetValue(parent_handle, "", item.DataType, item.Data, item.DataLen);
                else
                    result = ORSetValue(parent_handle, item.Name, item.DataType, item.Data, item.DataLen);
            }
        }
    }
}
