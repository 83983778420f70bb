/*
 * Reads an XML fixups file into the shared Tests object and reports how many of its main fixes are
 * switched on. The constructor walks every root node, handles only one named FIXUPS (in any letter
 * case), and dispatches each child element by name to the matching Tests setting. Boolean
 * attributes go through ProtectToFalseReadValue, which turns any unreadable value into false.
 * CountFixes then reads the flags the constructor set, so it is only meaningful after
 * construction.
 */
namespace AutoUpdatePackage
{
	public class TestDefinitions
	{
		/// <summary>
		/// Holds every setting parsed from the file. Elements or attributes that are absent leave
		/// the TestsToRun defaults in place.
		/// </summary>
		public TestsToRun Tests = new TestsToRun();

		/// <summary>
		/// Adds one for each of twelve flags that is true: eight Remove flags and four DoFix flags.
		/// For example, RemoveFTAs, RemoveURLs and ComDoFix set gives 3. The cleanup flags,
		/// FixMissingShellExtensions and the Allow, Mode and process settings are never counted.
		/// </summary>
		public int CountFixes
		{
			get
			{
				int count = 0;
				if (Tests.RemoveFTAs)
				{
					count++;
				}
				if (Tests.RemoveOSTags)
				{
					count++;
				}
				if (Tests.RemoveShortcuts)
				{
					count++;
				}
				if (Tests.RemoveURLs)
				{
					count++;
				}
				if (Tests.RemoveShellExtensions)
				{
					count++;
				}
				if (Tests.RemovePolicies)
				{
					count++;
				}
				if (Tests.RemoveBHOs)
				{
					count++;
				}
				if (Tests.RemoveSXSs)
				{
					count++;
				}
				if (Tests.ObjectsDoFix)
				{
					count++;
				}
				if (Tests.ComDoFix)
				{
					count++;
				}
				if (Tests.VFSDoFix)
				{
					count++;
				}
				if (Tests.SHORTNAMESDoFix)
				{
					count++;
				}
				return count;
			}
		}

		/// <summary>
		/// Parses the file in one pass and writes straight into Tests. If the same element appears
		/// twice, the later one overwrites the earlier values. The exception is FIXOBJECTS, whose
		/// VALUE entries keep appending to ObjectsList.
		/// </summary>
		public TestDefinitions(string filename)
		{
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
			// With no resolver, external DTDs or entities named in the file are not fetched while
			// loading.
			xmlDocument.XmlResolver = null;
			// Load runs before the try block. A missing file or malformed XML therefore throws out
			// of the constructor instead of becoming a console warning.
			xmlDocument.Load(filename);
			try
			{
				// An empty document returns here, leaving every setting at its default.
				if (xmlDocument == null || !xmlDocument.HasChildNodes)
				{
					return;
				}
				// Document-level nodes include any XML declaration and top-level comments. Each
				// one that is not the FIXUPS element prints the warning and is skipped. So a file
				// starting with a declaration logs one warning and still loads its FixUps element.
				foreach (System.Xml.XmlNode fixupsNode in xmlDocument.ChildNodes)
				{
					// A FixUps element with no children is also skipped with the same warning.
					if (!fixupsNode.Name.ToUpper().Equals("FIXUPS") || !fixupsNode.HasChildNodes)
					{
						System.Console.WriteLine("WARNING: Root node of Fixups.xml is not of type \"FixUps\". File Ignored.");
						continue;
					}
					foreach (System.Xml.XmlNode childNode in fixupsNode.ChildNodes)
					{
						// Element and attribute names are upper-cased before comparison, so
						// matching ignores case throughout. For example, fixOSTags with
						// remove="True" sets RemoveOSTags.
						if (childNode.Name.ToUpper().Equals("FIXOSTAGS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveOSTags = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXSHORTCUTS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveShortcuts = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXFTAS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveFTAs = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXURLS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveURLs = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXSHELLEXTENSIONS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveShellExtensions = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXPOLICIES"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemovePolicies = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXBHOS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveBHOs = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXSXSS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("REMOVE"))
									{
										Tests.RemoveSXSs = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXOBJECTS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									// FIXOBJECTS uses DOFIX rather than REMOVE for its on/off
									// flag.
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.ObjectsDoFix = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
							// Only element children contribute to ObjectsList, and only their
							// VALUE attributes are added. Values go in as raw strings, in document
							// order, with no duplicate check.
							if (childNode.HasChildNodes)
							{
								foreach (System.Xml.XmlNode objectNode in childNode.ChildNodes)
								{
									if (objectNode.NodeType == System.Xml.XmlNodeType.Element && objectNode.Attributes != null)
									{
										foreach (System.Xml.XmlAttribute attribute in objectNode.Attributes)
										{
											if (attribute.Name.ToUpper().Equals("VALUE"))
											{
												Tests.ObjectsList.Add(attribute.Value);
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
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.ComDoFix = ProtectToFalseReadValue(childNode, attribute);
									}
									else if (attribute.Name.ToUpper().Equals("MODE"))
									{
										// MODE maps NONE, ISOLATED or INTEGRATED to ComState. Any
										// other value leaves ComState unchanged, with no warning.
										switch (attribute.Value.ToUpper())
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
									else if (attribute.Name.ToUpper().Equals("INPROCESS"))
									{
										// INPROCESS and OUTOFPROCESS are read independently of
										// DOFIX. They are stored even when the COM fix itself is
										// off.
										Tests.ComInProcess = ProtectToFalseReadValue(childNode, attribute);
									}
									else if (attribute.Name.ToUpper().Equals("OUTOFPROCESS"))
									{
										Tests.ComOutOfProcess = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXVFS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										// For FIXVFS, DOFIX and ALLOW are separate flags. Only
										// DOFIX feeds CountFixes.
										Tests.VFSDoFix = ProtectToFalseReadValue(childNode, attribute);
									}
									else if (attribute.Name.ToUpper().Equals("ALLOW"))
									{
										Tests.VFSAllow = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXSHORTNAMES"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										// FIXSHORTNAMES follows the same DOFIX/ALLOW split as
										// FIXVFS.
										Tests.SHORTNAMESDoFix = ProtectToFalseReadValue(childNode, attribute);
									}
									else if (attribute.Name.ToUpper().Equals("ALLOW"))
									{
										Tests.SHORTNAMESAllow = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPINSTALLERCACHE"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										// The four cleanup elements set flags that the rest of
										// this class never reads; only callers use them.
										Tests.CleanupInstallerCache = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPLOGS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupLogs = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPWMI"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupWMI = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPFILES"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupFiles = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXCLEANUPREGISTRY"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										Tests.CleanupRegistry = ProtectToFalseReadValue(childNode, attribute);
									}
								}
							}
						}
						else if (childNode.Name.ToUpper().Equals("FIXMISSINGSHELLEXTENSIONS"))
						{
							if (childNode.Attributes != null)
							{
								foreach (System.Xml.XmlAttribute attribute in childNode.Attributes)
								{
									if (attribute.Name.ToUpper().Equals("DOFIX"))
									{
										// FixMissingShellExtensions is separate from
										// RemoveShellExtensions. It is set from DOFIX here and is
										// not counted by CountFixes.
										Tests.FixMissingShellExtensions = ProtectToFalseReadValue(childNode, attribute);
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

		/// <summary>
		/// Always returns a bool and never throws for a bad value. A null attribute or value gives
		/// false without a warning. Text that Convert.ToBoolean rejects gives false with a warning
		/// naming the element and attribute. The node parameter is used only in that message.
		/// </summary>
		internal bool ProtectToFalseReadValue(System.Xml.XmlNode node, System.Xml.XmlAttribute att)
		{
			bool result = false;
			if (att != null && att.Value != null)
			{
				try
				{
					// Convert.ToBoolean accepts only "true" or "false", ignoring case and
					// surrounding whitespace. A value such as "1" or "yes" throws and ends up as
					// false. That overwrites any earlier true for the same setting.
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
