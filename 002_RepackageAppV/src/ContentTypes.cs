/*
 * Loads a package content-types XML document into two in-memory lists, lets callers add extension
 * defaults, and writes the lists back out as a new document. ReadFile fills DefaultList and
 * OverrideList from the file and keeps the root's default namespace in xmlns. AddDefaultRecord
 * appends to DefaultList, and WriteFile rebuilds the XML from both lists under xmlns. The expected
 * order is ReadFile, then any AddDefaultRecord calls, then WriteFile. Both file methods return a
 * progress text instead of throwing, and they log caught exceptions to the event log.
 */
namespace RepackageAppV
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class ContentTypes
    {
        /// <summary>
        /// Namespace given to every element WriteFile emits; the constructor sets the standard
        /// content-types namespace, and ReadFile replaces it with the loaded root's default
        /// namespace.
        /// </summary>
        public XNamespace xmlns { get; set;}
        private string s_Content_Types = "[Content_Types].xml";
        private string s_Types = "Types";
        private string s_Default = "Default";
        private string s_ContentType = "ContentType";
        private string s_Extension = "Extension";
        private string s_Override = "Override";
        private string s_PartName = "PartName";

        /// <summary>
        /// Entries are appended and never cleared, so a second ReadFile on the same instance adds
        /// the new file's entries on top of the first file's.
        /// </summary>
        public List<CT_Default> DefaultList = new List<CT_Default>();
        public List<CT_Override> OverrideList = new List<CT_Override>();

        public ContentTypes()
        {
            xmlns = "http://schemas.openxmlformats.org/package/2006/content-types";
        }

        /// <summary>
        /// Builds a readable log step by step; failures go into that text and the event log rather
        /// than being thrown, and entries parsed before an exception stay in the lists.
        /// </summary>
        public string ReadFile(string Filename)
        {
            string Result = "\n\tStart reading " + s_Content_Types + ".";
            try
            {
                XDocument xDoc = XDocument.Load(Filename);
                Result = Result + "\n\t[Content_Types].xml File opened.";
                if (StaticClass.CompareElementName(xDoc.Root, s_Types))
                {
                    XElement root = xDoc.Root;
                    xmlns = xDoc.Root.GetDefaultNamespace();
                    // Descendants walks every nested element, not only direct children, so an
                    // element below a Default or Override is checked too and reported as an
                    // invalid child if it is neither.
                    foreach (XElement element in root.Descendants())
                    {
                        if (StaticClass.CompareElementName(element, s_Default))
                        {
                            CT_Default Default = new CT_Default();
                            Default.ContentType = StaticClass.FindAttribute(element, s_ContentType).Value.ToString();
                            Default.Extension = StaticClass.FindAttribute(element, s_Extension).Value.ToString();
                            DefaultList.Add(Default);
                        }
                        else if(StaticClass.CompareElementName(element, s_Override))
                        {
                            CT_Override Override = new CT_Override();
                            Override.ContentType = StaticClass.FindAttribute(element, s_ContentType).Value.ToString();
                            Override.PartName = StaticClass.FindAttribute(element, s_PartName).Value.ToString();
                            OverrideList.Add(Override);
                        }
                        else
                        {
                            Result = Result + "\n\t\tInvalid Child node of root.";
                        }
                    }
                }
                else
                {
                    Result = Result + "\n\t\tInvalid Root node";
                }
            }
            catch (Exception ex)
            {
                RepackageAppv.DumpToEventlog(1, "ContentTypes read exception: " + ex.Message, 1);
                Result = Result + "\n\t\tException reading: " + ex.Message;
            }
            Result = Result + "\n\tEnd reading " + s_Content_Types + ".";
            return Result;
        }
        /// <summary>
        /// Compares extensions case-insensitively by upper-casing both sides, so with "XML" already
        /// present, adding ("application/xml", "xml") is skipped and the existing entry's content
        /// type stays unchanged.
        /// </summary>
        public void AddDefaultRecord(string contenttype, string extension)
        {
            Boolean isfound = false;
            foreach (CT_Default R in DefaultList)
            { 
                if(R.Extension.ToUpper().Equals(extension.ToUpper()))
                {
                    isfound = true;
                    break;
                }
            }
            if(!isfound)
            {
                CT_Default Default = new CT_Default();
               Default.ContentType = contenttype;
               Default.Extension = extension;
               DefaultList.Add(Default);
            }

        }
        public string WriteFile(string FileName)
        {
            string Result = "\n\tStart writing " + s_Content_Types + ".";
            try
            {
                XNamespace nsp = xmlns;
                XDocument xDoc = new XDocument(
                    new XDeclaration("1.0", "utf-8", null),
                    new XElement(nsp + s_Types)
                );

                // All Default elements are written before all Override elements, whatever their
                // order in the source file, and the attributes carry no namespace.
                foreach (CT_Default Default in DefaultList)
                {
                    XElement newElement = new XElement(nsp + s_Default);
                    newElement.Add(new XAttribute(s_ContentType, Default.ContentType));
                    newElement.Add(new XAttribute(s_Extension, Default.Extension));
                    xDoc.Root.Add(newElement);
                }
                foreach (CT_Override Override in OverrideList)
                {
                    XElement newElement = new XElement(nsp + s_Override);
                    newElement.Add(new XAttribute(s_ContentType, Override.ContentType));
                    newElement.Add(new XAttribute(s_PartName, Override.PartName));
                    xDoc.Root.Add(newElement);
                }
                // Save creates the file or overwrites an existing one at FileName.
                xDoc.Save(FileName);
            }
            catch (Exception ex)
            {
               RepackageAppv.DumpToEventlog(1, "ContentTypes write exception: " + ex.Message, 1);
               Result = Result + "\n\t\tException creating file: " + ex.Message;
            }
            Result = Result + "\n\tEnd writing " + s_Content_Types + ".";

            return Result;
        }
    }
}
