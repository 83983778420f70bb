using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;


namespace AppVManifestClasses
{

	using System.Windows;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_ObjectsObject
 	{
		
		private string nameField;
		public string UnknownStuff;
		
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		
		public bool ReadXml(XmlReader xR)
		{

			bool success = true;


			try
			{
				while (xR.Read())
				{

					switch (xR.NodeType)
					{

						case XmlNodeType.Element:

							 switch (Added_Package.ElementStripAndUpper(xR.Name)) // Name
							 {
                                case "OBJECT":
                                    try
                                    {
                                        Name = xR.GetAttribute("Name");
                                    } 
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Name attribute of OBJECTs/NotIsolate/Object extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_CRITICAL);
                                        success = false;
                                    }
                                    break;

								default: // unknown element.
									string elementNotKnown = xR.Name;
								    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
									success = false;
									RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of OBJECTs/NotIsolate/Object extension: " + elementNotKnown, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_CRITICAL);
									Added_Package.ManifestDebugToLog((int)RepackageAppV.RepackageAppv.LOGGING_LEVELS.NORMAL, "CT_ObjectsObject:ReadXml: Unknown element=" + elementNotKnown);

									break;

							 }

							break;

						case XmlNodeType.Attribute:
							break;

						case XmlNodeType.Whitespace:
							break;
                       case XmlNodeType.EndElement:
                            break;

						default:
							success = false;
							break;

					} // end switch 

				} // end while

			}
			catch (Exception e)
			{
				RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error, "AppVManifest Parsing: Exception readingOBJECTs/NotIsolate/Object extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
				success = false;
			}

		 return success;

		} // End ReadXml for CT_ObjectsObject
		

		public bool WriteXml(XmlWriter xW)
		{
			bool success = true;

			xW.WriteStartElement("appv", "Object", null);
			if(Name != null) 
			{
				xW.WriteAttributeString("", "Name", null, Name);
			}
			xW.WriteEndElement();

			return success;
		} // End WriteXml for CT_ObjectsObject


    } // end class CT_ObjectsObject

} // namespace AppVManifestClasses




namespace AppVManifestClasses
{

	using System.Windows;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_NotIsolate
    {

        private CT_ObjectsObject[] objectField;

        private bool isolateLegacyListOfObjectsField;

        private bool isolateLegacyListOfObjectsFieldSpecified;

        public string UnknownStuff;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Object")]
        public CT_ObjectsObject[] Object
        {
            get
            {
                return this.objectField;
            }
            set
            {
                this.objectField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsolateLegacyListOfObjects
        {
            get
            {
                return this.isolateLegacyListOfObjectsField;
            }
            set
            {
                this.isolateLegacyListOfObjectsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsolateLegacyListOfObjectsSpecified
        {
            get
            {
                return this.isolateLegacyListOfObjectsFieldSpecified;
            }
            set
            {
                this.isolateLegacyListOfObjectsFieldSpecified = value;
            }
        }


        public bool ReadXml(XmlReader xR)
        {

            bool success = true;


            try
            {
                while (xR.Read())
                {

                    switch (xR.NodeType)
                    {

                        case XmlNodeType.Element:

                            switch (Added_Package.ElementStripAndUpper(xR.Name)) // Name
                            {
                                case "NOTISOLATE":   // Container Objects/NotIsolate
                                    if (!xR.HasAttributes)
                                        continue;
                                    try
                                    {
                                        string value = xR.GetAttribute("IsolateLegacyListOfObjects");
                                        if (value != null)
                                        {
                                            IsolateLegacyListOfObjects = Convert.ToBoolean(value);
                                            IsolateLegacyListOfObjectsSpecified = true;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading IsolaeLegacyListOfObjects of OBJECTs/NotIsolate extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_CRITICAL);
                                        success = false;
                                    }
                                    continue;

                                case "OBJECT":   // Object(s)
                                    try
                                    {
                                        CT_ObjectsObject newVal = new CT_ObjectsObject();

                                        if (!newVal.ReadXml(xR.ReadSubtree()))
                                        {
                                            success = false;
                                        }
                                        else
                                        {
                                            int newSize = 1;
                                            if (Object != null)
                                                newSize = Object.Length + 1;

                                            CT_ObjectsObject[] newArr = new CT_ObjectsObject[newSize];

                                            int i = 0;
                                            if (Object != null)
                                            {
                                                for (int k = 0; k < Object.Length; ++k)
                                                {
                                                    newArr[i++] = Object[k];
                                                }
                                            }
                                            newArr[i] = newVal;

                                            Object = newArr;

                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of OBJECTs/NotIsolate extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                        success = false;
                                    }
                                    break;

                                case "ISOLATELEGACYLISTOFOBJECTS":  // IsolateLegacyListOfObjects (element version)
                                    try
                                    {
                                        IsolateLegacyListOfObjects = System.Xml.XmlConvert.ToBoolean(StaticXmlReadHelpers.ReadElementAsString_Fixed(xR, xR.Name));
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of OBJECTs/NotIsolate extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                        success = false;
                                    }
                                    break;

                                default: // unknown element.
                                    string elementNotKnown = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    success = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of OBJECTs/NotIsolate extension: " + elementNotKnown, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_UNKNOWN_ELEMENT);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.RepackageAppv.LOGGING_LEVELS.NORMAL, "CT_NotIsolate:ReadXml: Unknown element=" + elementNotKnown);

                                    break;

                            }

                            break;

                        case XmlNodeType.Attribute:
                            break;

                        case XmlNodeType.Whitespace:
                            break;
                       case XmlNodeType.EndElement:
                            break;

                        default:
                            success = false;
                            break;

                    } // end switch 

                } // end while

            }
            catch (Exception e)
            {
                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error, "AppVManifest Parsing: Exception reading OBJECTs/NotIsolate extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                success = false;
            }

            return success;

        } // End ReadXml for CT_NotIsolate


        public bool WriteXml(XmlWriter xW)
        {
            bool success = true;

            xW.WriteStartElement("appv", "NotIsolate", null);
            if (IsolateLegacyListOfObjectsSpecified)
            {
                xW.WriteAttributeString("IsolateLegacyListOfObjects", IsolateLegacyListOfObjects.ToString().ToLower());
            }

            if (Object != null && Object.Length > 0)
            {
                foreach (CT_ObjectsObject aObject in Object)
                {
                    if (!aObject.WriteXml(xW))
                    {
                        success = false;
                    }
                }
            }

            xW.WriteEndElement();

            return success;
        } // End WriteXml for CT_NotIsolate


    } // end class CT_NotIsolate

}  // end namespace AppVManifestClasses




namespace AppVManifestClasses 
{ 
	using System.Windows;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_Objects {
		
		private CT_NotIsolate notIsolateField;
		
		private bool isolateLegacyListOfObjectsField;
		
		private bool isolateLegacyListOfObjectsFieldSpecified;
		

		public string UnknownStuff;
		
		
		/// <remarks/>
		public CT_NotIsolate NotIsolate {
			get {
				return this.notIsolateField;
			}
			set {
				this.notIsolateField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool IsolateLegacyListOfObjects {
			get {
				return this.isolateLegacyListOfObjectsField;
			}
			set {
				this.isolateLegacyListOfObjectsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsolateLegacyListOfObjectsSpecified {
			get {
				return this.isolateLegacyListOfObjectsFieldSpecified;
			}
			set {
				this.isolateLegacyListOfObjectsFieldSpecified = value;
			}
		}

		public bool UIEditing_IsEnabled {
            get;
            set; 
		}

        public string NotIsolatedList 
        {
            get
            {
                if (NotIsolate != null && NotIsolate.Object != null)
                {
                    string retval = "";
                    foreach (CT_ObjectsObject anObject in NotIsolate.Object)
                    {
                        retval = retval + anObject.Name + "\n";
                    }
                    return retval;
                }


                return "";
            }

        }
		
		
		public bool ReadXml(XmlReader xR)
		{

			bool success = true;


			try
			{
                UIEditing_IsEnabled = true;

				while (xR.Read())
				{

					switch (xR.NodeType)
					{

						case XmlNodeType.Element:

							switch (Added_Package.ElementStripAndUpper(xR.Name)) // Name
							{
								case "EXTENSION":
									break;

                                case "OBJECTS":
                                    if (!xR.HasAttributes)
										continue;
                                    try
                                    {
                                        string value = xR.GetAttribute("IsolateLegacyListOfObjects");
                                        if (value != null)
                                        {
                                            IsolateLegacyListOfObjects = Convert.ToBoolean(value);
                                            IsolateLegacyListOfObjectsSpecified = true;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of OBJECTs extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                        success = false;
                                    }
                                    break;

								case "NOTISOLATE":   // Object(s)
									try
									{
										NotIsolate = new CT_NotIsolate();
										if(!NotIsolate.ReadXml(xR.ReadSubtree()))
										{
                                            success = false;
										}
									}
									catch(Exception e)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of OBJECTs extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
										success = false;
									}
										break;


								default: // unknown element.
									string elementNotKnown = xR.Name;
								    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
									success = false;
									RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of OBJECTs extension: " + elementNotKnown, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_UNKNOWN_ELEMENT);
									Added_Package.ManifestDebugToLog((int)RepackageAppV.RepackageAppv.LOGGING_LEVELS.NORMAL, "CT_Objects:ReadXml: Unknown element=" + elementNotKnown);

									break;

							}

							break;

						case XmlNodeType.Attribute:
							break;

						case XmlNodeType.Whitespace:
							break;
                       case XmlNodeType.EndElement:
                            break;

						default:
							success = false;
							break;

					} // end switch 

				} // end while

			}
			catch (Exception e)
			{
				RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error, "AppVManifest Parsing: Exception reading OBJECTs extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
				success = false;
			}

         return success;

        } // End ReadXml for CT_Objects
		

		public bool WriteXml(XmlWriter xW)
		{
			bool success = true;

			xW.WriteStartElement("appv", "Objects", null);
			if(IsolateLegacyListOfObjectsSpecified)
			{
				xW.WriteAttributeString("IsolateLegacyListOfObjects", IsolateLegacyListOfObjects.ToString().ToLower());
			}
            if (NotIsolate != null)
            {
                if (!NotIsolate.WriteXml(xW))
                {
                    success = false;
                }
            }
			xW.WriteEndElement();

			return success;
		} // End WriteXml for CT_Objects


    } // end  class CT_Objects

}  // end namespace  AppVManifestClasses
