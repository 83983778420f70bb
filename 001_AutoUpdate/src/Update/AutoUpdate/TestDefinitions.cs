namespace AutoUpdatePackage
{
	public class TestDefinitions
	{
		public TestsToRun Tests = new TestsToRun();

		public int CountFixes
		{
			get
			{
				int num = 0;
				if (Tests.RemoveFTAs)
				{
					num++;
				}
				if (Tests.RemoveOSTags)
				{
					num++;
				}
				if (Tests.RemoveShortcuts)
				{
					num++;
				}
				if (Tests.RemoveURLs)
				{
					num++;
				}
				if (Tests.RemoveShellExtensions)
				{
					num++;
				}
				if (Tests.RemovePolicies)
				{
					num++;
				}
				if (Tests.RemoveBHOs)
				{
					num++;
				}
				if (Tests.RemoveSXSs)
				{
					num++;
				}
				if (Tests.ObjectsDoFix)
				{
					num++;
				}
				if (Tests.ComDoFix)
				{
					num++;
				}
				if (Tests.VFSDoFix)
				{
					num++;
				}
				if (Tests.SHORTNAMESDoFix)
				{
					num++;
				}
				return num;
			}
		}

		public TestDefinitions(string filename)
		{
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(filename);
			try
			{
				if (xmlDocument == null || !xmlDocument.HasChildNodes)
				{
					return;
				}
				System.Xml.XmlNodeList childNodes = xmlDocument.ChildNodes;
				foreach (System.Xml.XmlNode item in childNodes)
				{
					if (!item.Name.ToUpper().Equals("FIXUPS") || !item.HasChildNodes)
					{
						System.Console.WriteLine("WARNING: Root node of Fixups.xml is not of type \"FixUps\". File Ignored.");
						continue;
					}
					foreach (System.Xml.XmlNode childNode in item.ChildNodes)
					{
						if (childNode.Name.ToUpper().Equals("FIXOSTAGS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute45 in childNode.Attributes)
								{
									if (attribute45.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveOSTags = ProtectToFalseReadValue(childNode, attribute45);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXSHORTCUTS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute44 in childNode.Attributes)
								{
									if (attribute44.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveShortcuts = ProtectToFalseReadValue(childNode, attribute44);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXFTAS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute43 in childNode.Attributes)
								{
									if (attribute43.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveFTAs = ProtectToFalseReadValue(childNode, attribute43);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXURLS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute42 in childNode.Attributes)
								{
									if (attribute42.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveURLs = ProtectToFalseReadValue(childNode, attribute42);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXSHELLEXTENSIONS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute41 in childNode.Attributes)
								{
									if (attribute41.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveShellExtensions = ProtectToFalseReadValue(childNode, attribute41);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXPOLICIES"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute40 in childNode.Attributes)
								{
									if (attribute40.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemovePolicies = ProtectToFalseReadValue(childNode, attribute40);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXBHOS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute39 in childNode.Attributes)
								{
									if (attribute39.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveBHOs = ProtectToFalseReadValue(childNode, attribute39);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXSXSS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute38 in childNode.Attributes)
								{
									if (attribute38.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveSXSs = ProtectToFalseReadValue(childNode, attribute38);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXOBJECTS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute36 in childNode.Attributes)
								{
									if (attribute36.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.ObjectsDoFix = ProtectToFalseReadValue(childNode, attribute36);
									}
								}
							}
							if (childNode.HasChildNodes)
							{
								System.Xml.XmlNodeList childNodes2 = childNode.ChildNodes;
								foreach (System.Xml.XmlNode item2 in childNodes2)
								{
									if (item2.NodeType == System.Xml.XmlNodeType.Element && item2.Attributes != null)
									{
										foreach (System.Xml.XmlAttribute attribute37 in item2.Attributes)
										{
											if (attribute37.Name.ToUpper().Equals("VALUE"))
											{
												Tests.ObjectsList.Add(attribute37.Value);
											}
										}
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCOM"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute34 in childNode.Attributes)
								{
									if (attribute34.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.ComDoFix = ProtectToFalseReadValue(childNode, attribute34);
									}
									else if (attribute34.Name.ToUpper().Equals("MODE"))
									{
										switch (attribute34.Value.ToUpper())
										{
										case "NONE":
											Tests.ComState = AppVManifestClasses.ST_ComIntegrationState.Off;
											break;
										case "ISOLATED":
											Tests.ComState = AppVManifestClasses.ST_ComIntegrationState.Isolated;
											break;
										case "INTEGRATED":
											Tests.ComState = AppVManifestClasses.ST_ComIntegrationState.Integrated;
											break;
										}
									}
									else if (attribute34.Name.ToUpper().Equals("INPROCESS"))
									{
										Tests.ComInProcess = ProtectToFalseReadValue(childNode, attribute34);
									}
									else if (attribute34.Name.ToUpper().Equals("OUTOFPROCESS"))
									{
										Tests.ComOutOfProcess = ProtectToFalseReadValue(childNode, attribute34);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXVFS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute32 in childNode.Attributes)
								{
									if (attribute32.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.VFSDoFix = ProtectToFalseReadValue(childNode, attribute32);
									}
									else if (attribute32.Name.ToUpper().Equals("ALLOW"))
									{
										Tests.VFSAllow = ProtectToFalseReadValue(childNode, attribute32);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXSHORTNAMES"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute31 in childNode.Attributes)
								{
									if (attribute31.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.SHORTNAMESDoFix = ProtectToFalseReadValue(childNode, attribute31);
									}
									else if (attribute31.Name.ToUpper().Equals("ALLOW"))
									{
										Tests.SHORTNAMESAllow = ProtectToFalseReadValue(childNode, attribute31);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPINSTALLERCACHE"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute30 in childNode.Attributes)
								{
									if (attribute30.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupInstallerCache = ProtectToFalseReadValue(childNode, attribute30);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPLOGS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute29 in childNode.Attributes)
								{
									if (attribute29.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupLogs = ProtectToFalseReadValue(childNode, attribute29);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPWMI"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute28 in childNode.Attributes)
								{
									if (attribute28.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupWMI = ProtectToFalseReadValue(childNode, attribute28);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPFILES"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute27 in childNode.Attributes)
								{
									if (attribute27.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupFiles = ProtectToFalseReadValue(childNode, attribute27);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPREGISTRY"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute26 in childNode.Attributes)
								{
									if (attribute26.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupRegistry = ProtectToFalseReadValue(childNode, attribute26);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXMISSINGSHELLEXTENSIONS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute25 in childNode.Attributes)
								{
									if (attribute25.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.FixMissingShellExtensions = ProtectToFalseReadValue(childNode, attribute25);
									}
								}
							}
						}
						else if (childNode.NodeType != System.Xml.XmlNodeType.Comment)
						{
							System.Console.WriteLine("WARNING: Fixups.XML bad entry " + childNode.Name + " IGNORED.");
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				System.Console.WriteLine("WARNING: Exception processing Fixups.xml file.  Some or all of file ignored. Exception: " + ex.Message);
			}
		}

		internal bool ProtectToFalseReadValue(System.Xml.XmlNode node, System.Xml.XmlAttribute att)
		{
			bool result = false;
			if (att != null && att.Value != null)
			{
				try
				{
					result = System.Convert.ToBoolean(att.Value);
				}
				catch
				{
					System.Console.WriteLine("WARNING: Expected boolean attribute value for element " + node.Name + " and attribute " + att.Name + ". Value ignored.");
				}
			}
			return result;
		}
	}
}
