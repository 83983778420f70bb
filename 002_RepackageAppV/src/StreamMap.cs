/*
 * Reads a stream map XML file into an in-memory model, lets callers add publishing entries, and
 * writes the model back out. The constructor keeps the root's default namespace and scans for
 * FeatureBlock elements, telling them apart by their Id. A primary FeatureBlock yields a primary
 * block with an optional Load value and file names. A publishing FeatureBlock yields a publishing
 * block with file names and their Index/Count block ranges. AddToPublishing appends a file with no
 * ranges, creating the publishing block if the source had none. WriteFile rebuilds the document
 * from the model in the saved namespace, primary block first, as unformatted XML. Names are
 * matched case-insensitively on read but written back in the fixed spellings held in the s_
 * fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;


namespace RepackageAppV
{
    /// <summary>
    /// Index and Count stay as the raw attribute text and are never parsed, so they are written
    /// back exactly as they were read.
    /// </summary>
    public class StreamMap_Blocks
    {

        public string Index { get; set; }
        public string Count { get; set; }

        public StreamMap_Blocks( string index, string count)
        {
            Index = index;
            Count = count;
        }
    }


    /// <summary>
    /// A file name plus its block ranges in document order; only files in the publishing block are
    /// given ranges.
    /// </summary>
    public class StreamMap_File
    {
        public string Name { get; set; }
        private List<StreamMap_Blocks> _BlockList = new List<StreamMap_Blocks>();

        public List<StreamMap_Blocks> BlockList
        {
            get
            {
                return _BlockList;
            }
        }

        public StreamMap_File( string name)
        {
            Name = name;
        }

        public void AddBlocks( string index, string count)
        {
            StreamMap_Blocks b = new StreamMap_Blocks(index, count);
            _BlockList.Add(b);
        }

    }

    /// <summary>
    /// Load holds the raw attribute text, or null when the source had none, and in that case
    /// WriteFile leaves the attribute out.
    /// </summary>
    public class StreamMap_PrimaryBlock
    {
        private List<StreamMap_File> _Files = new List<StreamMap_File>();
        private String _Loadval;

        public List<StreamMap_File> Files
        {
            get
            {
                return _Files;
            }

        }

        public String Load
        {
            get
            {
                return _Loadval;
            }
            set
            {
                _Loadval = value;
            }
        }

    }

    /// <summary>
    /// Unlike the primary block, this one carries no Load value.
    /// </summary>
    public class StreamMap_PublishingBlock
    {
        private List<StreamMap_File> _Files = new List<StreamMap_File>();

        public List<StreamMap_File> Files
        {
            get
            {
                return _Files;
            }

        }

    }

    public class StreamMap
    {
        /// <summary>
        /// The loaded root's default namespace is reused for every element WriteFile creates, so
        /// the output stays in the input's namespace.
        /// </summary>
        private XNamespace _Namespace;
        /// <summary>
        /// Each block stays null until a FeatureBlock with the matching Id is read, or for the
        /// publishing block until AddToPublishing runs; WriteFile leaves out any block that is
        /// still null.
        /// </summary>
        private StreamMap_PrimaryBlock _PrimeB;
        private StreamMap_PublishingBlock _PubB;
        private string s_StreamMap = "StreamMap";
        private string s_FeatureBlock = "FeatureBlock";
        private string s_FB_Primary = "PrimaryFeatureBlock";
        private string s_FB_Publishing = "PublishingFeatureBlock";
        private string s_FB_Load = "Load";
        private string s_Id = "Id";
        private string s_File = "File";
        private string s_Name = "Name";
        private string s_Blocks = "Blocks";
        private string s_Index = "Index";
        private string s_Count = "Count";


        public StreamMap(string filename)
        {
            XDocument sdoc = XDocument.Load(filename);

            // If the root is not StreamMap, nothing is read and both blocks stay null.
            if (StaticClass.CompareElementName(sdoc.Root, s_StreamMap))
            {
                XElement sroot = sdoc.Root;
                _Namespace = sdoc.Root.GetDefaultNamespace();
                // Descendants searches the whole tree, so a FeatureBlock at any depth counts, and
                // a second block with the same Id replaces the first.
                foreach (XElement fb in sroot.Descendants())
                { 
                    if (StaticClass.CompareElementName(fb, s_FeatureBlock))
                    { 
                        // The Id is compared case-sensitively, unlike element names, and a block
                        // with any other Id is ignored.
                        string iv = StaticClass.FindAttribute(fb, s_Id).Value.ToString();
                        if (iv.Equals(s_FB_Primary))
                        {
                            _PrimeB = new StreamMap_PrimaryBlock();
                            XAttribute lv = StaticClass.FindAttribute(fb, s_FB_Load);
                            if (lv != null)
                            {
                                _PrimeB.Load = lv.Value.ToString();
                            }
                            // Only File names are kept for the primary block, and any children of
                            // those File elements are dropped.
                            foreach (XElement fi in fb.Descendants())
                            {
                                if (StaticClass.CompareElementName(fi, s_File))
                                {
                                    string fv = StaticClass.FindAttribute(fi, s_Name).Value.ToString();
                                    if (fv != null)
                                    {
                                        StreamMap_File fnew = new StreamMap_File(fv);
                                        _PrimeB.Files.Add(fnew);
                                    }
                                }
                            }

                        }
                        else if (iv.Equals(s_FB_Publishing))
                        {
                            _PubB = new StreamMap_PublishingBlock();
                            foreach (XElement fi in fb.Descendants())
                            {
                                if (StaticClass.CompareElementName(fi, s_File))
                                {
                                    string fv = StaticClass.FindAttribute(fi, s_Name).Value.ToString();
                                    if (fv != null)
                                    {
                                        StreamMap_File fnew = new StreamMap_File(fv);
                                        foreach (XElement bb in fi.Descendants())
                                        {
                                            if (StaticClass.CompareElementName(bb, s_Blocks))
                                            {
                                                XAttribute IA = StaticClass.FindAttribute(bb, s_Index);
                                                XAttribute CA = StaticClass.FindAttribute(bb, s_Count);
                                                // A Blocks element missing either Index or Count is
                                                // skipped.
                                                if ((IA != null) && (CA != null))
                                                {
                                                    fnew.AddBlocks(IA.Value.ToString(), CA.Value.ToString());
                                                }
                                            }
                                        }
                                        _PubB.Files.Add(fnew);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void AddToPublishing( string name)
        {
            // Forward slashes become backslashes, so "Root/VFS/a.dll" is stored as
            // "Root\VFS\a.dll".
            string newname = name.Replace("/", "\\");
            if (_PubB == null)
            {
                _PubB = new StreamMap_PublishingBlock();
            }
  
            //There's no way to know the block info and it isn't used--Blocks is commented out in the file. 
            // So we know nothing about it.
            _PubB.Files.Add(new StreamMap_File(newname));
        }


        public void WriteFile( string filename)
        {
            XNamespace ns = _Namespace;   // NEED namespace from file
            // The declaration marks the document standalone="no". The root starts empty and is
            // filled only from the model, so nothing else from the source file carries over.
            XDocument sdoc = new XDocument(
                        new XDeclaration("1.0", "UTF-8", "no"), 
                        new XElement(ns + s_StreamMap));
            if (_PrimeB != null)
            {
                XElement pf = new XElement(ns + s_FeatureBlock);
                pf.Add(new XAttribute(s_Id, s_FB_Primary));
                if (_PrimeB.Load != null)
                {
                    pf.Add(new XAttribute(s_FB_Load, _PrimeB.Load));
                }
                foreach (StreamMap_File f in _PrimeB.Files)
                {
                    XElement fe = new XElement(ns + s_File);
                    fe.Add(new XAttribute(s_Name,f.Name));
                    pf.Add(fe);
                }
                sdoc.Root.Add(pf);
            }
            if (_PubB != null)
            {
                XElement pf = new XElement(ns + s_FeatureBlock);
                pf.Add(new XAttribute(s_Id, s_FB_Publishing));
                foreach (StreamMap_File f in _PubB.Files)
                {
                    XElement fe = new XElement(ns + s_File);
                    fe.Add(new XAttribute(s_Name, f.Name));
                    foreach (StreamMap_Blocks b in f.BlockList)
                    {
                        XElement be = new XElement(ns + s_Blocks);
                        be.Add(new XAttribute(s_Index, b.Index));
                        be.Add(new XAttribute(s_Count, b.Count));
                        fe.Add(be);
                    }
                    pf.Add(fe);
                }
                sdoc.Root.Add(pf);
            }
            // DisableFormatting writes the XML with no indentation or line breaks.
            sdoc.Save(filename, SaveOptions.DisableFormatting);
        }
    }
}
