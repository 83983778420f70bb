/*
 * Gathers stateless helpers shared by the export and import code. They cover case-insensitive
 * lookup of XML elements and attributes by local name, and conversion between registry value bytes
 * and editable text for string, multi-string, 32-bit, 64-bit and binary data. They also check text
 * for numeric or hex input, map manifest VFS paths to on-disk and in-package names, and provide
 * directory and short-path utilities. In the string and multi-string pairs, empty text encodes as
 * four zero bytes, and those four bytes decode back to empty. Most converters swallow exceptions
 * and return a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;



namespace RepackageAppV
{
    public static class StaticClass
    {
        // Registry value types (winnt.h)
        public const UInt32 REG_NONE = 0;
        public const UInt32 REG_SZ = 1;
        public const UInt32 REG_EXPAND_SZ = 2;

        /// <summary>
        /// Win32 call that writes the short form of an existing path into the supplied buffer;
        /// GetShortPath wraps it.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern uint GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)] string lpszLongPath,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath,
            uint cchBuffer);

        /****************************************
         * A series of static functions to make managing XML easier to read in code here
         *********************************************/
        public static bool CompareElementName(XElement element, string elementname)
        {
            // Only the upper-cased local names are compared, so namespaces are ignored and an
            // element {ns}streammap matches "StreamMap".
            if ((element != null) && (ToUpperAndStrip(element.Name).Equals(elementname.ToUpper())))
            {
                return true;
            }
            return false;
        }

        public static XAttribute FindAttribute(XElement element, string attname)
        {
            // Returns the first attribute whose local name matches case-insensitively. Returns
            // null when the element is null, has no attributes, or none of them match.
            if ((element != null) && (element.HasAttributes))
            {
                foreach (XAttribute att in element.Attributes())
                {
                    if (ToUpperAndStrip(att.Name).Equals(attname.ToUpper()))
                    {
                        return att;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each byte becomes two upper-case hex digits with no separator, so {0x0A, 0xFF} gives
        /// "0AFF"; an empty array gives empty text.
        /// </summary>
        public static string ByteArrayToString(byte[] array)
        {
            string bres = "";
            for (int i = 0; i < array.Length; i++)
            {
                bres += string.Format("{0:X2}",array[i]);
            }
            return bres;
        }

        /// <summary>
        /// Returns null for a null name; otherwise it returns the local name without its namespace,
        /// upper-cased.
        /// </summary>
        public static string ToUpperAndStrip(XName name)
        {
            if (name != (XName)null)
            {
                return name.LocalName.ToUpper();
            }
            return null;
        }


        /********
         * Functions taken out of the export code because needed again for import
         ************/
        public static string Reg_DataArrayToString(byte[] Data)
        {
            string retval = "";
            // Four zero bytes are what Reg_StringToDataArray produces for empty text, so they
            // decode straight back to empty.
            if ((Data.Length == 4) && (Data[0] == (byte)0) && (Data[1] == (byte)0) &&
                    (Data[2] == (byte)0) && (Data[3] == (byte)0))
            {
                return "";
            }

            if (Data.Length != 0)
            {
                try
                {
                    System.Text.Encoding unicode = System.Text.Encoding.Unicode;
                    // The last two bytes are the UTF-16 null terminator and are dropped, so 41 00
                    // 00 00 decodes to "A". A one-byte array gives a negative count, the throw is
                    // swallowed, and empty text comes back.
                    retval = unicode.GetString(Data, 0, Data.Length - 2);
                }
                catch { }
            }
            return retval;
        }

        public static byte[] Reg_StringToDataArray(string s)
        {
            byte[] str = null;
            try
            {
                // A null character is appended before encoding, so "AB" becomes 41 00 42 00 00 00,
                // six bytes.
                if (s.Length > 0)
                {
                    System.Text.Encoding unicode = System.Text.Encoding.Unicode;
                    str = unicode.GetBytes(s + "\0");
                }
                else
                {
                    // Empty input gets four zero bytes rather than a bare two-byte terminator,
                    // which matches the special case in the decoder.
                    str = new byte[4];
                    str[0] = (byte)0;
                    str[1] = (byte)0;
                    str[2] = (byte)0;
                    str[3] = (byte)0;
                }
            }
            catch
            {
                // Null input throws on Length and lands here, so it encodes the same way as empty
                // text.
                str = new byte[4];
                str[0] = (byte)0;
                str[1] = (byte)0;
                str[2] = (byte)0;
                str[3] = (byte)0;
            }
            return str;
        }

        public static string Reg_DataArrayToMultiString(byte[] Data)
        {
            string retval = "";
            if ((Data.Length == 4) && (Data[0] == (byte)0) && (Data[1] == (byte)0) &&
                    (Data[2] == (byte)0) && (Data[3] == (byte)0))
            {
                return "";
            }

            if (Data.Length != 0)
            {
                try
                {
                    int wpos = 0;
                    
                    System.Text.Encoding unicode = System.Text.Encoding.Unicode;
                    // Walks the UTF-16 data two bytes at a time, and each string ends at a 00 00
                    // pair. For 41 00 00 00 42 00 00 00 00 00, the first pass reads "A" with wlen
                    // 4 and the second reads "B". The third pass finds the terminator immediately,
                    // so the walk stops and "A\nB" is returned.
                    while (wpos < Data.Length)
                    {
                        int wlen = 0;
                        for (int i = wpos; i < Data.Length; i+=2)
                        {
                            if ((Data[i] == 0) && (Data[i + 1] == 0))
                            {
                                wlen += 2;
                                break;
                            }
                            else
                            {
                                wlen+=2;
                            }
                        }
                        // A wlen of 2 means the terminator came first, which is an empty string.
                        // That ends the walk, so any bytes after an empty entry are ignored.
                        if (wlen > 2)
                        {
                            if (retval.Length > 0)
                            {
                                retval += "\n";
                            }
                            retval += unicode.GetString(Data, wpos, wlen - 2);
                            wpos += wlen;
                        }
                        else
                        {
                            wpos = Data.Length;
                        }

                    }
                }
                catch { }
            }
            return retval;
        }

        /// <summary>
        /// Splits on \n, encodes each piece with its own null terminator, and then adds two zero
        /// bytes for the list end. "A\nB" gives the ten bytes 41 00 00 00 42 00 00 00 00 00, which
        /// Reg_DataArrayToMultiString reads back as "A\nB".
        /// </summary>
        public static byte[] Reg_MultiStringToDataArray(string smulti)
        {
            byte[] str = null;
            byte[] ret = null;
            List<byte[]> ByteArrayList = new List<byte[]>();
            try
            {
                if (smulti.Length > 0)
                {
                    System.Text.Encoding unicode = System.Text.Encoding.Unicode;
                    foreach (string sx in smulti.Split(new char[] { '\n' }))
                    {
                        str = unicode.GetBytes(sx + "\0");
                        ByteArrayList.Add(str);
                    }
                    int limit = 0;
                    foreach (byte[] bx in ByteArrayList)
                    {
                        limit += bx.Length;
                    }
                    ret = new byte[limit + 2];  // To accommodate end of list null
                    int i = 0;
                    foreach (byte[] bx in ByteArrayList)
                    {
                        foreach (byte bq in bx)
                        {
                            ret[i++] = bq;
                        }
                    }
                    // Only the two list-end bytes are left at this point; a new array already
                    // starts zeroed.
                    while (i < ret.Length)
                    {
                        ret[i++] = 0;
                    }
                }
                else
                {
                    ret = new byte[4];
                    ret[0] = (byte)0;
                    ret[1] = (byte)0;
                    ret[2] = (byte)0;
                    ret[3] = (byte)0;
                }
            }
            catch
            {
                ret = new byte[4];
                ret[0] = (byte)0;
                ret[1] = (byte)0;
                ret[2] = (byte)0;
                ret[3] = (byte)0;
            }
            return ret;
        }

        /// <summary>
        /// BitConverter reads the first four bytes in machine byte order. A null array or one
        /// shorter than four bytes throws, and the result is 0.
        /// </summary>
        public static uint Reg_DataArrayToDword(byte[] Data)
        {
            uint uval = 0;
            try
            {
                uval = BitConverter.ToUInt32(Data, 0);
            }
            catch { }
            return uval;
        }

        /// <summary>
        /// Masks and shifts write the low byte first, whatever the machine order, so 0x12345678
        /// becomes 78 56 34 12.
        /// </summary>
        public static byte[] Reg_DwordToDataArray(UInt32 Value)
        {
            byte[] uarray = new byte[4];
            uarray[0] =  (byte)(Value & 0x000000FF);
            uarray[1] = (byte)((Value & 0x0000FF00) >> 8);
            uarray[2] = (byte)((Value & 0x00FF0000) >> 16);
            uarray[3] = (byte)((Value & 0xFF000000) >> 24);
            return uarray;
        }

        /// <summary>
        /// Same as the 32-bit reader over eight bytes; a null array or one shorter than eight bytes
        /// yields 0.
        /// </summary>
        public static UInt64 Reg_DataArrayToQword(byte[] Data)
        {
            UInt64 uval = 0;
            try
            {
                uval = BitConverter.ToUInt64(Data, 0);
            }
            catch { }
            return uval;
        }

        /// <summary>
        /// Same low-byte-first layout over eight bytes, so 0x0102030405060708 becomes 08 07 06 05
        /// 04 03 02 01.
        /// </summary>
        public static byte[] Reg_QwordToDataArray(UInt64 Value)
        {
            byte[] uarray = new byte[8];
            uarray[0] = (byte)(Value & 0x00000000000000FF);
            uarray[1] = (byte)((Value & 0x000000000000FF00) >> 8);
            uarray[2] = (byte)((Value & 0x0000000000FF0000) >> 16);
            uarray[3] = (byte)((Value & 0x00000000FF000000) >> 24);
            uarray[4] = (byte)((Value & 0x000000FF00000000) >> 32);
            uarray[5] = (byte)((Value & 0x0000FF0000000000) >> 40);
            uarray[6] = (byte)((Value & 0x00FF000000000000) >> 48);
            uarray[7] = (byte)((Value & 0xFF00000000000000) >> 56);
            return uarray;
        }

        /// <summary>
        /// Writes lower-case hex pairs joined by commas, so {0x0A, 0xFF} gives "0a,ff"; an empty
        /// array gives empty text.
        /// </summary>
        public static string Reg_DataArrayToBinaryAsString(byte[] Data)
        {
            string retval = "";
            foreach (byte b in Data)
            {
                retval += b.ToString("x2") + ",";
            }
            return retval.TrimEnd(','); // just to strip off the last "," for tidiness
        }

        public static byte[] Reg_BinaryAsStringToDataArray(string s)
        {
            byte[] retval = null;
            string s2 = s.TrimEnd(",".ToArray());

            try {
                // Expects the comma form produced above, where n bytes take 3n-1 characters, so
                // (length+1)/3 recovers n. For example, "0a,ff" has length 5, and (5+1)/3 gives 2.
                retval = new byte[(s2.Length + 1) / 3];
                int rix = 0;
                for (int i = 0; i < s2.Length; i += 3)
                {
                    // Reads two hex digits at every third position, and Convert.ToByte with base
                    // 16 accepts the 0x prefix. Bad digits throw into the catch, which returns the
                    // array with only the bytes parsed so far set and the rest left zero.
                    retval[rix++] = Convert.ToByte("0x"+s2.Substring(i, 2), 16);
                }
            }
            catch { }

            return retval;
        }

        /// <summary>
        /// Checks characters only: any mix of digits and minus signs passes, empty text included,
        /// and range is not checked.
        /// </summary>
        public static bool IsTextNumericSignedDecimalOnly(string text)
        {
            Regex regex = new Regex("[^0-9-]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }

        public static bool IsTextNumericUnsignedDecimalOnly(string text)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }

        public static bool IsTextNumericSignedDecimal32Only(string text)
        {
            // Eleven characters fit a minus sign plus ten digits, the width of -2147483648.
            if (text.Length > 11)
            {
                return false;
            }
            Regex regex = new Regex("[^0-9-]+"); //regex that matches disallowed text i.e not 0-9 or -
            return !regex.IsMatch(text);
        }

        public static bool IsTextNumericUnsignedDecimal32Only(string text)
        {
            // Ten digits is the width of 4294967295, the largest unsigned 32-bit value.
            if (text.Length > 10)
            {
                return false;
            }
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text i.e not 0-9
            return !regex.IsMatch(text);
        }

        public static bool IsTextUnsignedHex32Only(string text)
        {
            // Eight hex digits cover 32 bits, and both letter cases are accepted.
            if (text.Length > 8)
            {
                return false;
            }
            Regex regex = new Regex("[^0-9^A-F^a-f]+"); //regex that matches disallowed text i.e not 0-9 or a-f or a-f
            return !regex.IsMatch(text);
        }
        private static bool IsTextUnsignedHex64Only(string text)
        {
            // Sixteen hex digits cover 64 bits.
            if (text.Length > 16)
            {
                return false;
            }
            Regex regex = new Regex("[^0-9^A-F^a-f]+"); //regex that matches disallowed text i.e not 0-9 or a-f or a-f
            return !regex.IsMatch(text);
        }




        /*********************************
         * RepackageApp has to keep its own information about the location of the VFS files, vs the .xml information about
         * the supposed location.   These handle the transformations
         *****************************************/
        public static string VFSManifestToIngredientSourceName(string TempFolder, string VfsManifestForm)
        {
            // vfsmanifest path is like  [{ProgramFilesX64}]\Microsoft Office\root\Library\OMEX\HLSYNCCL.DLL
            // converts to C:\TempFolder\Root\VFS\ProgramFilesX64\Microsoft Office\root\Library\OMEX\HLSYNCCL.DLL
            string SourceName = TempFolder;
            // Makes sure there is exactly one backslash before Root\VFS\, whether or not
            // TempFolder already ends with one.
            if (!SourceName.EndsWith("\\"))
            {
                SourceName += "\\";
            }

            SourceName += "Root\\VFS\\";
            // Only the [{ and }] brackets are removed, and the token text between them stays as
            // the first folder under VFS.
            SourceName += VfsManifestForm.Replace("[{", "").Replace("}]", "");
            return SourceName;
        }

        public static string VFSManifestToIngredientPackageName(string VfsManifestForm)
        {
            string PackageName = "";

            // vfsmanifest path is like  [{ProgramFilesX64}]\Microsoft Office\root\Library\OMEX\HLSYNCCL.DLL
            // convert to PackageName:  Root\VFS\ProgramFilesX64\Microsoft Office\root\Library\OMEX\HLSYNCCL.DLL
            PackageName += "Root\\VFS\\";
            PackageName += VfsManifestForm.Replace("[{", "").Replace("}]", "");
            return PackageName;
        }

        public static DirectoryInfo FindOrCreateDirectory(string path)
        {
            // Creates each ancestor in turn, so "C:\a\b" checks "C:", then "C:\a", then "C:\a\b"
            // and creates whichever of them is missing.
            string[] sx = path.Split(new char[] { '\\' });
            string fullpath = "";
            foreach (string s in sx)
            {
                if (fullpath.Length > 0)
                {
                    fullpath += "\\";
                }
                fullpath += s;
                DirectoryInfo di = new DirectoryInfo(fullpath);
                if (!di.Exists)
                {
                    di.Create();
                }
            }
            return new DirectoryInfo(path);
        }

        public static string GetShortPath(string longPath)
        {
            // Sizes the buffer to the long path plus a terminator and returns whatever the call
            // wrote into it; the call's return value is ignored.
            StringBuilder sb = new StringBuilder(longPath.Length+1);
            StaticClass.GetShortPathName(longPath, sb, (uint)(longPath.Length + 1));
            return sb.ToString();
        }

    }
}
