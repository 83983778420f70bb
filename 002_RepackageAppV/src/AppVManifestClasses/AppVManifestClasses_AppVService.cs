using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;


namespace AppVManifestClasses
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_ServiceDependentService
    {

        private string nameField;
        public string UnknownStuff;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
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
                                case "DEPENDENTSERVICES":   // Container /Extension/DependentServices
                                    break;


                                case "DEPENDENTSERVICE":    // Service
                                    try
                                    {
                                        Name = xR.GetAttribute("Name");
                                    }
                                    catch(Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Name attribute of Services/DependentService extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_CRITICAL);
                                        success = false;
                                    }
                                    break;

                                default: // unknown element.
                                    string elementNotKnown = xR.Name;
                                    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
                                    success = false;
                                    RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of Services/DependentService extension: " + elementNotKnown, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_UNKNOWN_ELEMENT);
                                    Added_Package.ManifestDebugToLog((int)RepackageAppV.RepackageAppv.LOGGING_LEVELS.NORMAL, "CT_ServiceDependentService:ReadXml: Unknown element=" + elementNotKnown);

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
                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error, "AppVManifest Parsing: Exception reading Services/DependentService extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                success = false;
            }

         return success;

        } // End ReadXml for CT_ServiceDependentService



        public bool WriteXml(XmlWriter xW)
        {
            bool success = true;

            xW.WriteStartElement("appv", "DependentService", null);

            if(Name != null)
            {
                xW.WriteAttributeString("Name", Name);
            }
            else
            {
                success = false;
            }

            xW.WriteEndElement();

            return success;
        } // End WriteXml for CT_ServiceDependentService

    } //end class CT_ServiceDependentService


}  // end namespace  AppVManifestClasses



namespace AppVManifestClasses
{
	using System.Xml.Serialization;


	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
	public class CT_ServiceDependentGroup {
		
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
								case "DEPENDENTGROUPS":   // Container /Extension/DependentGroups
									break;


								case "DEPENDENTGROUP":    // Group
									try
									{
										Name = xR.GetAttribute("Name");
									}
									catch(Exception e)
									{
										RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Services/DependentGroup extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
										success = false;
									}
									break;

								default: // unknown element.
									string elementNotKnown = xR.Name;
								    UnknownStuff = StaticXmlReadHelpers.ReadOuterXml_Fixed(xR);
									success = false;
									RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Unknown sub-element of Services/DependentGroup extension: " + elementNotKnown, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_UNKNOWN_ELEMENT);
									Added_Package.ManifestDebugToLog((int)RepackageAppV.RepackageAppv.LOGGING_LEVELS.NORMAL, "CT_ServiceDependentGroup:ReadXml: Unknown element=" + elementNotKnown);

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
				RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error, "AppVManifest Parsing: Exception reading Services/DependentGroup extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
				success = false;
			}

		 return success;

		} // End ReadXml for CT_ServiceDependentGroup
		


		public bool WriteXml(XmlWriter xW)
		{
			bool success = true;

			xW.WriteStartElement("appv", "DependentGroup", null);

			if(Name != null)
			{
				xW.WriteAttributeString("Name", Name);
			}
			else
			{
				success = false;
			}

			xW.WriteEndElement();

			return success;
		} // End WriteXml for CT_ServiceDependentGroup

		} //end class CT_ServiceDependentGroup




}  // end namespace  AppVManifestClasses




namespace AppVManifestClasses 
{ 
	using System.Windows;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/appv/2014/manifest")]
    public class CT_Service
    {

        private CT_ServiceDependentGroup[] dependentGroupsField;

        private CT_ServiceDependentService[] dependentServicesField;

        private string nameField;

        private uint serviceTypeField;

        private ST_ServiceStartType startTypeField;

        private string imagePathField;

        private string objectNameField;

        private string securityField;

        private string groupField;

        private string displayNameField;

        private string descriptionField;

        public string UnknownStuff;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DependentGroup", IsNullable = false)]
        public CT_ServiceDependentGroup[] DependentGroups
        {
            get
            {
                return this.dependentGroupsField;
            }
            set
            {
                this.dependentGroupsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DependentService", IsNullable = false)]
        public CT_ServiceDependentService[] DependentServices
        {
            get
            {
                return this.dependentServicesField;
            }
            set
            {
                this.dependentServicesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ServiceType
        {
            get
            {
                return this.serviceTypeField;
            }
            set
            {
                this.serviceTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ST_ServiceStartType StartType
        {
            get
            {
                return this.startTypeField;
            }
            set
            {
                this.startTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImagePath
        {
            get
            {
                return this.imagePathField;
            }
            set
            {
                this.imagePathField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string ObjectName
        {
            get
            {
                return this.objectNameField;
            }
            set
            {
                this.objectNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string Security
        {
            get
            {
                return this.securityField;
            }
            set
            {
                this.securityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string Group
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string DisplayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }


       public bool UIEditing_IsEnabled 
       {
            get;
            set;
        }

        // Items for startup-type combo-boxes in UI
       public ComboBoxItem_ForServices_StartType cb_StartType 
       { 
           get; 
           set; 
       }
        
        
        public bool ReadXml(XmlReader xR)
        {

            bool success = true;


            try
            {
                UIEditing_IsEnabled = true;

                 while(xR.Read())
                 {

                    switch (xR.NodeType)
                    {

                        case XmlNodeType.Element:

					        switch (Added_Package.ElementStripAndUpper(xR.Name)) // Name
						    {
						      case "SERVICE":   // /Extension/Service
                                    if(!xR.HasAttributes)
                                        continue;
                                    try
                                    {
                                        Name = xR.GetAttribute("Name");
                                    }
                                    catch(Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Name attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_CRITICAL);
                                        success = false;
                                    }
						            break;

                              case "DEPENDENTGROUPS":   // Group Dependency declaration(s)
                                    continue;

                              case "DEPENDENTGROUP":    // Group Dependency
                                    try
                                    {
                                        CT_ServiceDependentGroup newValue = new CT_ServiceDependentGroup();
                                        if(!newValue.ReadXml(xR.ReadSubtree()))
                                        {
                                            success = false;
                                        }
                                        else
                                        {
                                            int newSize = 1;
                                            if(DependentGroups != null)
                                                newSize = DependentGroups.Length+1;

                                            CT_ServiceDependentGroup[] newArray = new CT_ServiceDependentGroup[newSize];

                                            int i = 0;
                                            if(DependentGroups != null)
                                            {
                                                for(int k=0; k<DependentGroups.Length;++k)
                                                {
                                                    newArray[i++] = DependentGroups[k];
                                                }
                                            }

                                            newArray[i] = newValue;

                                            DependentGroups = newArray;

                                        }
                                    }
                                    catch(Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                        success = false;
                                    }
                                    continue;

                              case "DEPENDENTSERVICES":   // Service Dependency declaration(s)
                                    continue;

                              case "DEPENDENTSERVICE":    // Service Dependency
                                    try
                                    {
                                        CT_ServiceDependentService newValue = new CT_ServiceDependentService();
                                        if(!newValue.ReadXml(xR.ReadSubtree()))
                                        {
                                            success = false;
                                        }
                                        else
                                        {
                                            int newSize = 1;
                                            if(DependentServices != null)
                                                newSize = DependentServices.Length+1;

                                            CT_ServiceDependentService[] newArray = new CT_ServiceDependentService[newSize];

                                            int i = 0;
                                            if(DependentServices != null)
                                            {
                                                for(int k=0; k<DependentServices.Length;++k)
                                                {
                                                    newArray[i++] = DependentServices[k];
                                                }
                                            }

                                            newArray[i] = newValue;

                                            DependentServices = newArray;
                                        }
                                    }
                                    catch(Exception e)
                                    {
                                        RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading " + xR.Name + " sub-element of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                        success = false;
                                    }
						            continue;

						        default:
						            return success;

						    }

				            try
                            {
                                ServiceType = Convert.ToUInt32(xR.GetAttribute("ServiceType"));                          
                            }
                            catch(Exception e)
                            {
                                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ServiceType attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_CRITICAL);
                                success = false;
                            }

					        try
                            {
                                switch(xR.GetAttribute("StartType"))
                                {
                                    case "Automatic":
                                        StartType = ST_ServiceStartType.Automatic;
                                        cb_StartType = new ComboBoxItem_ForServices_StartType(StartType);
                                        break;

                                    case "Manual":
                                        StartType = ST_ServiceStartType.Manual;
                                        cb_StartType = new ComboBoxItem_ForServices_StartType(StartType);
                                        break;

                                    case "Disabled":
                                        StartType = ST_ServiceStartType.Disabled;
                                        cb_StartType = new ComboBoxItem_ForServices_StartType(StartType);
                                        break;

                                    default:
                                        success = false;
                                        break;
                                }
                            }
                            catch(Exception e)
                            {
                                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading StartType attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                success = false;
                            }
                            try
                            {
                                ImagePath = xR.GetAttribute("ImagePath");
                            }
                            catch(Exception e)
                            {
                                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ImagePath attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                success = false;
                            }
                            try
                            {
                                ObjectName = xR.GetAttribute("ObjectName");
                            }
                            catch(Exception e)
                            {
                                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading ObjectName attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                success = false;
                            }
                            try
                            {
                                Security = xR.GetAttribute("Security");
                            }
                            catch(Exception e)
                            {
                                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error | EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Security attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                success = false;
                            }
                            try
                            {
                                Group = xR.GetAttribute("Group");
                            }
                            catch(Exception e)
                            {
                                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error | EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Group attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                success = false;
                            }
                            try
                            {
                                DisplayName = xR.GetAttribute("DisplayName");
                            }
                            catch(Exception e)
                            {
                                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading DisplayName attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                success = false;
                            }
                            try
                            {
                                Description = xR.GetAttribute("Description");
                            }
                            catch(Exception e)
                            {
                                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error | EventLogEntryType.Warning, "AppVManifest Parsing: Exception reading Description attribute of Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                                success = false;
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
                RepackageAppV.RepackageAppv.DumpToEventlog(EventLogEntryType.Error, "AppVManifest Parsing: Exception reading Services extension: " + e.Message, (int)RepackageAppV.RepackageAppv.EVENT_IDS.EVENT_ID_MANIFSET_PARSING_WARNING_NONCRITICAL);
                success = false;
            }

         return success;

        } // End ReadXml for CT_Service


        public bool WriteXml(XmlWriter xW)
        {
            bool success = true;

            xW.WriteStartElement("appv", "Service", null);

            if(Name != null)
            {
                xW.WriteAttributeString("Name", Name);
            }

            if(DisplayName != null)
            {
                xW.WriteAttributeString("DisplayName", DisplayName);
            }

            if(Description != null)
            {
                xW.WriteAttributeString("Description", Description);
            }

            if(ImagePath != null)
            {
                xW.WriteAttributeString("ImagePath", ImagePath);
            }

            xW.WriteAttributeString("StartType", cb_StartType != null ? cb_StartType.SelectedOption.ToString() : StartType.ToString());

            xW.WriteAttributeString("ServiceType", ServiceType.ToString());

            if(ObjectName != null)
            {
                xW.WriteAttributeString("ObjectName", ObjectName);
            }
            if(Security != null)
            {
                xW.WriteAttributeString("Security", Security);
            }
            if(Group != null)
            {
                xW.WriteAttributeString("Group", Group);
            }



            if(DependentGroups != null && DependentGroups.Length != 0)
            {
                xW.WriteStartElement("appv", "DependentGroups", null);
                foreach(CT_ServiceDependentGroup aDepGrp in DependentGroups)
                {
                    if (! aDepGrp.WriteXml(xW))
                    {
                        success = false;
                    }
                }
 
                xW.WriteEndElement();
            }

            if (DependentServices != null && DependentServices.Length != 0)
            {
                xW.WriteStartElement("appv", "DependentServices", null);
                foreach (CT_ServiceDependentService aDepSvc in DependentServices)
                {
                    if (!aDepSvc.WriteXml(xW))
                    {
                        success = false;
                    }
                }

                xW.WriteEndElement();
            }

            xW.WriteEndElement();

            return success;
        } // End WriteXml for CT_Service


    } // end class CT_Service


} // end of namespace AppVManifestClasses
