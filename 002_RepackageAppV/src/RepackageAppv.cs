/*
 * Serializes parts of an App-V package manifest, held in memory as AppVManifestClasses objects,
 * into indented XML config output through an XmlWriter. Each writer opens its element at the
 * indent depth it is given, writes child elements only for values that are non-null or whose
 * companion Specified flag is set, and then closes with whitespace at the same depth so the open
 * and close tags line up. WriteConfig_SoftwareClients walks the manifest's extension list and
 * picks the software-client extensions that have UI editing enabled. It hands each client's output
 * to the Browser, Email and Generic writers, giving them a deeper level. The caller must already
 * have an element open for this output to nest inside, and each nested element is written one
 * level deeper than its parent.
 */
using System;
using System.IO.Compression;
using Microsoft.Win32;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using AppVManifestClasses;
using System.Runtime.ConstrainedExecution;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;


namespace RepackageAppV
{
	public partial class RepackageAppv
	{

		/// <summary>
		/// Writes one Class element for a COM class, with its children always in the fixed order of
		/// the checks below. A missing value leaves no empty element behind. Name,
		/// ShortDisplayName, ApplicationName, DisplayName and the Value of each Format and Verb are
		/// objects that write themselves through their own WriteXml, with an empty namespace and
		/// the element name given here. When ImplementedCategoriesNeedsXmlnsAttribute is true, the
		/// ImplementedCategories block is left out completely. EnableFullPage is never written.
		/// </summary>
		public void WriteConfig_COMExtentionObjects_ComClass(AppVManifestClasses.CT_ComClass item, System.Xml.XmlWriter xW, bool ImplementedCategoriesNeedsXmlnsAttribute, UInt32 level)
		{
			// The opening tag is indented at level, and the closing tag at the end uses the same
			// level so the two align; every direct child is indented at level + 1.
			XmlWriteWhiteSpace(xW, true, level);
			xW.WriteStartElement("Class");
			{
				// Each simple child follows one pattern: a null check, then whitespace at level +
				// 1, then the element itself. Example: with level 3, Class is indented at 3 and
				// ClassId at 4.
				if (item.ClassId != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("ClassId", item.ClassId);
				}
				if (item.Name != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					item.Name.WriteXml(xW, "", "Name");
				}
				if (item.ProgId != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("ProgId", item.ProgId);
				}
				if (item.VersionIndependentProgId != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("VersionIndependentProgId", item.VersionIndependentProgId);
				}
				if (item.TypeLibraryId != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("TypeLibraryId", item.TypeLibraryId);
				}
				if (item.InprocHandler != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("InprocHandler", item.InprocHandler);
				}
				if (item.InprocServer != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					// Container elements add a nesting step. InprocServer is opened at level + 1
					// and its children are written at level + 2. Whitespace at level + 1 comes
					// before its end tag so that tag sits under the start tag. With level 3,
					// Library lands at depth 5.
					xW.WriteStartElement("InprocServer");
					{
						if (item.InprocServer.Library != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("Library", item.InprocServer.Library);
						}
						if (item.InprocServer.ThreadingModel != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("ThreadingModel", item.InprocServer.ThreadingModel);
						}
						if (item.InprocServer.Class != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("Class", item.InprocServer.Class);
						}
						if (item.InprocServer.Assembly != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("Assembly", item.InprocServer.Assembly);
						}
						if (item.InprocServer.RuntimeVersion != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("RuntimeVersion", item.InprocServer.RuntimeVersion);
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteEndElement();
				}
				if (item.LocalServer != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteStartElement("LocalServer");
					{
						if (item.LocalServer.CommandLine != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("CommandLine", item.LocalServer.CommandLine);
						}
						if (item.LocalServer.ServerExecutable != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("ServerExecutable", item.LocalServer.ServerExecutable);
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteEndElement();
				}
				if (item.AutoConvertTo != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("AutoConvertTo", item.AutoConvertTo);
				}
				if (item.AutoTreatAs != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("AutoTreatAs", item.AutoTreatAs);
				}
				if (item.ShortDisplayName != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					item.ShortDisplayName.WriteXml(xW, "", "ShortDisplayName");
				}
				if (item.ApplicationName != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					item.ApplicationName.WriteXml(xW, "", "ApplicationName");
				}
				// Booleans cannot be null, so a Specified flag marks whether the value is present.
				// bool.ToString gives "True" or "False", and ToLower turns that into "true" or
				// "false".
				if (item.ActiveXControlSpecified)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("ActiveXControl", item.ActiveXControl.ToString().ToLower());
				}
				if (item.Conversion != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteStartElement("Conversion");
					{
						if (item.Conversion.Readable != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("Readable", item.Conversion.Readable);
						}
						if (item.Conversion.ReadWritable != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("ReadWritable", item.Conversion.ReadWritable);
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteEndElement();
				}
				if (item.DataFormat != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteStartElement("DataFormat");
					{
						if (item.DataFormat.Default != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("Default", item.DataFormat.Default);
						}
						if (item.DataFormat.Formats != null)
						{
							// Formats is written only when its Format array is non-null. A Formats
							// object with no array produces nothing, while DataFormat itself is
							// still written with whatever Default it has.
							if (item.DataFormat.Formats.Format != null)
							{
								XmlWriteWhiteSpace(xW, true, level + 2);
								xW.WriteStartElement("Formats");
								{
									// Each Format entry is indented at level + 3, and its Index
									// and Value children at level + 4.
									foreach (AppVManifestClasses.CT_ComClassDataFormatListEntry I in item.DataFormat.Formats.Format)
									{

										XmlWriteWhiteSpace(xW, true, level + 3);
										xW.WriteStartElement("Format");
										{
											if (I.Index != null)
											{
												XmlWriteWhiteSpace(xW, true, level + 4);
												xW.WriteElementString("Index", I.Index);
											}
											if (I.Value != null)
											{
												XmlWriteWhiteSpace(xW, true, level + 4);
												I.Value.WriteXml(xW, "", "Value");
											}
										}
										XmlWriteWhiteSpace(xW, true, level + 3);
										xW.WriteEndElement();
									}
								}
								XmlWriteWhiteSpace(xW, true, level + 2);
								xW.WriteEndElement();
							}
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteEndElement();
				}
				if (item.DefaultIcon != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("DefaultIcon", item.DefaultIcon);
				}
				if (item.InsertableObjectSpecified)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					// The enum name is lowercased, and every "item" substring is then removed from
					// it. For example, a member named Item1 would give "item1" and then "1".
					xW.WriteElementString("InsertableObject", item.InsertableObject.ToString().ToLower().Replace("item", ""));
				}
				if (item.Interfaces != null)
				{
					// The Interfaces wrapper appears only when the Interface array exists, so an
					// Interfaces object without entries writes nothing.
					if (item.Interfaces.Interface != null)
					{
						XmlWriteWhiteSpace(xW, true, level + 1);
						xW.WriteStartElement("Interfaces");
						// Each Interface is indented at level + 2, and its InterfaceId and Name at
						// level + 3.
						foreach (AppVManifestClasses.CT_ComClassInterface I in item.Interfaces.Interface)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteStartElement("Interface");
							{
								if (I.InterfaceId != null)
								{
									XmlWriteWhiteSpace(xW, true, level + 3);
									xW.WriteElementString("InterfaceId", I.InterfaceId);
								}
								if (I.Name != null)
								{
									XmlWriteWhiteSpace(xW, true, level + 3);
									xW.WriteElementString("Name", I.Name);
								}
							}
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteEndElement();
						}
						XmlWriteWhiteSpace(xW, true, level + 1);
						xW.WriteEndElement();
					}
				}
				if (item.MiscStatus != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteStartElement("MiscStatus");
					{
						if (item.MiscStatus.Default != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("Default", item.MiscStatus.Default);
						}
						if (item.MiscStatus.AspectList != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteStartElement("AspectList");
							{
								// AspectList is opened before this check, so when Aspect is null
								// the output still holds an AspectList element with only
								// whitespace inside it.
								if (item.MiscStatus.AspectList.Aspect != null)
								{
									foreach (AppVManifestClasses.CT_ComClassAspectListEntry I in item.MiscStatus.AspectList.Aspect)
									{

										XmlWriteWhiteSpace(xW, true, level + 3);
										xW.WriteStartElement("Aspect");
										{
											if (I.AspectValue != null)
											{
												XmlWriteWhiteSpace(xW, true, level + 4);
												xW.WriteElementString("AspectValue", I.AspectValue);
											}
											if (I.OleMisc != null)
											{
												XmlWriteWhiteSpace(xW, true, level + 4);
												xW.WriteElementString("OleMisc", I.OleMisc);
											}
										}
										XmlWriteWhiteSpace(xW, true, level + 3);
										xW.WriteEndElement();
									}
								}
							}
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteEndElement();
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteEndElement();
				}
				if (item.ToolboxBitmap32 != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("ToolboxBitmap32", item.ToolboxBitmap32);
				}
				if (item.TreatAs != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("TreatAs", item.TreatAs);
				}
				if (item.Verbs != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteStartElement("Verbs");
					{
						if (item.Verbs.Verb != null)
						{
							// Verbs is already open at this point, so a null Verb array leaves an
							// empty Verbs element. Each Verb gets its Index and Value at level +
							// 3.
							foreach (AppVManifestClasses.CT_Verb I in item.Verbs.Verb)
							{

								XmlWriteWhiteSpace(xW, true, level + 2);
								xW.WriteStartElement("Verb");
								{
									if (I.Index != null)
									{
										XmlWriteWhiteSpace(xW, true, level + 3);
										xW.WriteElementString("Index", I.Index);
									}
									if (I.Value != null)
									{
										XmlWriteWhiteSpace(xW, true, level + 3);
										I.Value.WriteXml(xW, "", "Value");
									}
								}
								XmlWriteWhiteSpace(xW, true, level + 2);
								xW.WriteEndElement();
							}
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteEndElement();
				}


				// Category Package Level Properties
				if (item.Version != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("Version", item.Version);
				}
				if (item.IPersistStorageType != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("IPersistStorageType", item.IPersistStorageType);
				}
				if (item.MainPartContentType != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("MainPartContentType", item.MainPartContentType);
				}
				if (item.DefaultExtension != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("DefaultExtension", item.DefaultExtension);
				}
				if (item.AppId != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteElementString("AppId", item.AppId);
				}
				if (item.DisplayName != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					item.DisplayName.WriteXml(xW, "", "DisplayName");
				}
				if (item.DisableLowIlProcessIsolationSpecified)
				{
					XmlWriteWhiteSpace(xW, true, level + 1);
					// Lowercased for the same reason as ActiveXControl, giving "true" or "false".
					xW.WriteElementString("DisableLowIlProcessIsolation", item.DisableLowIlProcessIsolation.ToString().ToLower());
				}
				if (item.ImplementedCategories != null)
				{
					/// Make sure to skip this one if it requires an additional attribute (as that's to hard to do here
					if (!ImplementedCategoriesNeedsXmlnsAttribute)
					{

						// Each Category is indented at level + 2 with its Id and Name at level +
						// 3. A null Category array still writes an empty ImplementedCategories
						// wrapper.
						XmlWriteWhiteSpace(xW, true, level + 1);
						xW.WriteStartElement("ImplementedCategories");
						{
							if (item.ImplementedCategories.Category != null)
							{
								foreach (AppVManifestClasses.CT_ComImplementedCategory I in item.ImplementedCategories.Category)
								{

									XmlWriteWhiteSpace(xW, true, level + 2);
									xW.WriteStartElement("Category");
									{
										if (I.Id != null)
										{
											XmlWriteWhiteSpace(xW, true, level + 3);
											xW.WriteElementString("Id", I.Id);
										}
										if (I.Name != null)
										{
											XmlWriteWhiteSpace(xW, true, level + 3);
											xW.WriteElementString("Name", I.Name);
										}
									}
									XmlWriteWhiteSpace(xW, true, level + 2);
									xW.WriteEndElement();
								}
							}
						}
						XmlWriteWhiteSpace(xW, true, level + 1);
						xW.WriteEndElement();
					}
				}
				if (item.Instance != null)
				{
					// Instance can hold a ClassId and an InitPropertyBag, and the bag carries only
					// Url. Each step down adds one indent level, so Url ends up at level + 3.
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteStartElement("Instance");
					{
						if (item.Instance.ClassId != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteElementString("ClassId", item.Instance.ClassId);
						}
						if (item.Instance.InitPropertyBag != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteStartElement("InitPropertyBag");
							{
								if (item.Instance.InitPropertyBag.Url != null)
								{
									XmlWriteWhiteSpace(xW, true, level + 3);
									xW.WriteElementString("Url", item.Instance.InitPropertyBag.Url);
								}
							}
							XmlWriteWhiteSpace(xW, true, level + 2);
							xW.WriteEndElement();
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 1);
					xW.WriteEndElement();
				}
				// The check produces no output, so any EnableFullPage value in the in-memory
				// manifest is missing from the written config.
				if (item.EnableFullPage != null)
				{
					// Not Supported
				}
			}


			// Closes the Class element opened at the top of the method, at the same indent.
			XmlWriteWhiteSpace(xW, true, level);
			xW.WriteEndElement();
		}

		///.config
		public void WriteConfig_SoftwareClients(AppVManifestClasses.Added_Package MemoryManifest, System.Xml.XmlWriter xW, UInt32 level)
		{
			// SoftwareClients is opened at level + 1, not at level, so the whole block sits one
			// step deeper than the level the caller passes in. The nesting below grows from there:
			// Extensions at level + 2, Extension at level + 3, the inner SoftwareClients at level
			// + 4, and each client at level + 5.
			XmlWriteWhiteSpace(xW, true, level + 1);
			xW.WriteStartElement("SoftwareClients");
			xW.WriteAttributeString("Enabled", "true");  // Value was true by default before AND defaults to true by manifest schema so this can be skipped since it's duplicated
			{
				// This flag does two jobs. It records that the shared Extensions wrapper has
				// already been opened, and it decides after the loop whether to close that wrapper
				// or write the sample comment instead.
				bool WeGotOneToTransfer = false;
				// Any exception inside the walk ends the loop and is logged as a warning rather
				// than stopping the write. The code after the catch still runs, driven by whatever
				// WeGotOneToTransfer holds at that point. A null Extensions object or
				// ExtensionList would throw here and end up in the catch.
				try
				{
					foreach (AppVManifestClasses.CT_Extension X in MemoryManifest.Extensions.ExtensionList)
					{
						if (X.Category == AppVManifestClasses.ST_ExtensionCategory.AppVSoftwareClient)
						{
							// The "as" cast gives null when Item is not a CT_SoftwareClients. The
							// member access on the next check then throws, which lands in the
							// catch block below.
							AppVManifestClasses.CT_SoftwareClients CurrentSwCfg = X.Item as AppVManifestClasses.CT_SoftwareClients;
							// An extension is copied over when any one of its five clients has
							// UIEditing_IsEnabled. For example, if only the Browser has it
							// enabled, every non-null client of that extension is still written,
							// EMail included.
							bool ThisOneisUsedForConfig = false;

							if (CurrentSwCfg.EMail != null)
							{
								if (CurrentSwCfg.EMail.UIEditing_IsEnabled)
									ThisOneisUsedForConfig = true;
							}
							if (CurrentSwCfg.Browser != null)
							{
								if (CurrentSwCfg.Browser.UIEditing_IsEnabled)
									ThisOneisUsedForConfig = true;
							}
							if (CurrentSwCfg.MediaPlayer != null)
							{
								if (CurrentSwCfg.MediaPlayer.UIEditing_IsEnabled)
									ThisOneisUsedForConfig = true;
							}
							if (CurrentSwCfg.InstantMessaging != null)
							{
								if (CurrentSwCfg.InstantMessaging.UIEditing_IsEnabled)
									ThisOneisUsedForConfig = true;
							}
							if (CurrentSwCfg.JavaVirtualMachine != null)
							{
								if (CurrentSwCfg.JavaVirtualMachine.UIEditing_IsEnabled)
									ThisOneisUsedForConfig = true;
							}

							if (ThisOneisUsedForConfig)
							{
								// Extensions is opened lazily, on the first qualifying extension
								// only, so no empty wrapper appears. Every later qualifying
								// extension adds its own Extension element inside this same
								// wrapper.
								if (!WeGotOneToTransfer)
								{
									WeGotOneToTransfer = true;
									XmlWriteWhiteSpace(xW, true, level + 2);
									xW.WriteStartElement("Extensions");
								}

								XmlWriteWhiteSpace(xW, true, level + 3);
								xW.WriteStartElement("Extension");
								// The Category attribute has to come straight after
								// WriteStartElement, before any whitespace or child content,
								// because XmlWriter does not allow attributes once content has
								// been written.
								xW.WriteAttributeString("Category", "AppV.SoftwareClient");
								{
									XmlWriteWhiteSpace(xW, true, level + 4);
									xW.WriteStartElement("SoftwareClients");
									{
										// The clients are written in the order Browser, EMail,
										// MediaPlayer, InstantMessaging, JavaVirtualMachine, which
										// is not the order they were checked in above. The three
										// generic clients share one writer, which is told the
										// element name to use.
										if (CurrentSwCfg.Browser != null)
											WriteConfig_SoftwareClients_Browser(xW, CurrentSwCfg.Browser, level + 5);
										if (CurrentSwCfg.EMail != null)
											WriteConfig_SoftwareClients_Email(xW, CurrentSwCfg.EMail, level + 5);
										if (CurrentSwCfg.MediaPlayer != null)
											WriteConfig_SoftwareClients_Generic(xW, CurrentSwCfg.MediaPlayer, "MediaPlayer", level + 5);
										if (CurrentSwCfg.InstantMessaging != null)
											WriteConfig_SoftwareClients_Generic(xW, CurrentSwCfg.InstantMessaging, "InstantMessaging", level + 5);
										if (CurrentSwCfg.JavaVirtualMachine != null)
											WriteConfig_SoftwareClients_Generic(xW, CurrentSwCfg.JavaVirtualMachine, "JavaVirtualMachine", level + 5);
									}
									XmlWriteWhiteSpace(xW, true, level + 4);
									xW.WriteEndElement();
								}
								XmlWriteWhiteSpace(xW, true, level + 3);
								xW.WriteEndElement();
							}
						}
					}
				}
				catch (Exception ex)
				{
					// The warning carries the exception message, with WARN severity and the
					// PACK_ERROR user error code.
					DumpToEventlog(DefLib.Sev.WARN, "Config/SoftwareClient write exception: " + ex.Message, DefLib.UserErrors.PACK_ERROR);
				}
				// Closes the Extensions wrapper only when the loop actually opened it, keeping the
				// start and end calls paired.
				if (WeGotOneToTransfer)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteEndElement();

				}
				else // If empty write sample of software client entry, to tell people they could use this one
				{
					// When no extension qualified, a commented sample is written instead of an
					// Extensions block. It shows the Extensions, Extension and SoftwareClients
					// nesting with "..." in place of real contents. Because it is an XML comment,
					// anything reading the config ignores it, and the text holds no "--" sequence,
					// which XmlWriter.WriteComment would refuse.
					XmlWriteWhiteSpace(xW, true, level + 2);
					string CommentS = "Sample SoftwareClient" +
					NLTabs(level + 3) + "<Extensions>" +
					NLTabs(level + 4) + "<Extension Category=\"AppV.SoftwareClient\">" +
					NLTabs(level + 5) + "<SoftwareClients>" +
					NLTabs(level + 6) + "<EMail>" + NLTabs(level + 7) + "..." + NLTabs(level + 6) + "</EMail>" +
					NLTabs(level + 6) + "<Browser>" + NLTabs(level + 7) + "..." + NLTabs(level + 6) + "</Browser>" +
					NLTabs(level + 6) + "..." +
					NLTabs(level + 5) + "</SoftwareClients>" +
					NLTabs(level + 2) + "End_Of_Commented Sample. ";

					xW.WriteComment(CommentS);
				}
			}
			// Closes the SoftwareClients element opened at the start, at the same level + 1
			// indent.
			XmlWriteWhiteSpace(xW, true, level + 1);
			xW.WriteEndElement();
		}
		///.config
		public void WriteConfig_SoftwareClients_Browser(System.Xml.XmlWriter xW, AppVManifestClasses.CT_SoftwareClientBrowser item, UInt32 level)
		{
			XmlWriteWhiteSpace(xW, true, level);
			// The element is opened at exactly level. Any MakeDefault attribute must be added
			// before the first child's whitespace, and it is lowercased to "true" or "false".
			xW.WriteStartElement("Browser");
			// Attributes
			if (item.MakeDefaultSpecified)
				xW.WriteAttributeString("MakeDefault", item.MakeDefault.ToString().ToLower());

			if (item.Name != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("Name", item.Name);
			}

			if (item.LocalizedDescription != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("LocalizedDescription", item.LocalizedDescription);
			}
			if (item.Description != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("Description", item.Description);
			}
			if (item.DefaultIcon != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("DefaultIcon", item.DefaultIcon);
			}
			// InstallationInformation groups RegistrationCommands, IconsVisible and OEMSettings,
			// each one level deeper than this element, with their own children one level deeper
			// again.
			if (item.InstallationInformation != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteStartElement("InstallationInformation");
				if (item.InstallationInformation.RegistrationCommands != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteStartElement("RegistrationCommands");
					{
						if (item.InstallationInformation.RegistrationCommands.Reinstall != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("Reinstall", item.InstallationInformation.RegistrationCommands.Reinstall);
						}
						if (item.InstallationInformation.RegistrationCommands.HideIcons != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("HideIcons", item.InstallationInformation.RegistrationCommands.HideIcons);
						}
						if (item.InstallationInformation.RegistrationCommands.ShowIcons != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("ShowIcons", item.InstallationInformation.RegistrationCommands.ShowIcons);
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteEndElement();

				}
				if (item.InstallationInformation.IconsVisibleSpecified)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					// Written with plain ToString and no lowercasing, unlike MakeDefault, so the
					// text is whatever the value's ToString gives.
					xW.WriteElementString("IconsVisible", item.InstallationInformation.IconsVisible.ToString());
				}
				if (item.InstallationInformation.OEMSettings != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteStartElement("OEMSettings");
					{
						// No Atrribute nonsense

						if (item.InstallationInformation.OEMSettings.ShowIconsSpecified)
						{
							// ShowIcons and DefaultClient inside OEMSettings are value types
							// governed by Specified flags, and both use plain ToString.
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("ShowIcons", item.InstallationInformation.OEMSettings.ShowIcons.ToString());
						}

						if (item.InstallationInformation.OEMSettings.DefaultClientSpecified)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("DefaultClient", item.InstallationInformation.OEMSettings.DefaultClient.ToString());
						}
					}
					// In this writer, whitespace before the OEMSettings end tag is always written,
					// even when neither child was present.
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteEndElement();
				}
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteEndElement();

			}
			if (item.ShellCommands != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteStartElement("ShellCommands");
				if (item.ShellCommands.ApplicationId != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteElementString("ApplicationId", item.ShellCommands.ApplicationId);
				}
				if (item.ShellCommands.Open != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteElementString("Open", item.ShellCommands.Open);
				}
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteEndElement();
			}
			XmlWriteWhiteSpace(xW, true, level);
			xW.WriteEndElement();

		}
		///.config
		public void WriteConfig_SoftwareClients_Email(System.Xml.XmlWriter xW, AppVManifestClasses.CT_SoftwareClientsEMail item, UInt32 level)
		{
			// The EMail element follows the same layout as Browser for the shared fields. After
			// ShellCommands it adds MAPILibrary, ExtendedMAPILibrary and MailToProtocol, in that
			// order.
			XmlWriteWhiteSpace(xW, true, level);
			xW.WriteStartElement("EMail");
			if (item.MakeDefaultSpecified)
				xW.WriteAttributeString("MakeDefault", item.MakeDefault.ToString().ToLower());

			if (item.Name != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("Name", item.Name);
			}

			if (item.LocalizedDescription != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("LocalizedDescription", item.LocalizedDescription);
			}
			if (item.Description != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("Description", item.Description);
			}
			if (item.DefaultIcon != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("DefaultIcon", item.DefaultIcon);
			}
			if (item.InstallationInformation != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteStartElement("InstallationInformation");
				if (item.InstallationInformation.RegistrationCommands != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteStartElement("RegistrationCommands");
					{
						if (item.InstallationInformation.RegistrationCommands.Reinstall != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("Reinstall", item.InstallationInformation.RegistrationCommands.Reinstall);
						}
						if (item.InstallationInformation.RegistrationCommands.HideIcons != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("HideIcons", item.InstallationInformation.RegistrationCommands.HideIcons);
						}
						if (item.InstallationInformation.RegistrationCommands.ShowIcons != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("ShowIcons", item.InstallationInformation.RegistrationCommands.ShowIcons);
						}
					}
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteEndElement();

				}
				if (item.InstallationInformation.IconsVisibleSpecified)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteElementString("IconsVisible", item.InstallationInformation.IconsVisible.ToString());
				}
				if (item.InstallationInformation.OEMSettings != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteStartElement("OEMSettings");
					{
						// No Atrribute nonsense

						if (item.InstallationInformation.OEMSettings.ShowIconsSpecified)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("ShowIcons", item.InstallationInformation.OEMSettings.ShowIcons.ToString());
						}

						if (item.InstallationInformation.OEMSettings.DefaultClientSpecified)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("DefaultClient", item.InstallationInformation.OEMSettings.DefaultClient.ToString());
						}

						// Here the whitespace before the OEMSettings end tag is written only when
						// a child was written. With no children, the element has no content, and
						// XmlWriter then closes it as a self-closing empty tag on the same line.
						if (item.InstallationInformation.OEMSettings.ShowIconsSpecified ||
						item.InstallationInformation.OEMSettings.DefaultClientSpecified)
						{
							XmlWriteWhiteSpace(xW, true, level + 2);
						}
					}
					xW.WriteEndElement();
				}
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteEndElement();

			}
			if (item.ShellCommands != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteStartElement("ShellCommands");
				if (item.ShellCommands.ApplicationId != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteElementString("ApplicationId", item.ShellCommands.ApplicationId);
				}
				if (item.ShellCommands.Open != null)
				{
					XmlWriteWhiteSpace(xW, true, level + 2);
					xW.WriteElementString("Open", item.ShellCommands.Open);
				}
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteEndElement();
			}
			// The MAPI library values are plain strings, written only when non-null, at level + 1.
			if (item.MAPILibrary != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("MAPILibrary", item.MAPILibrary);
			}
			if (item.ExtendedMAPILibrary != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteElementString("ExtendedMAPILibrary", item.ExtendedMAPILibrary);
			}
			if (item.MailToProtocol != null)
			{
				XmlWriteWhiteSpace(xW, true, level + 1);
				// MailToProtocol nests its own ShellCommands one level deeper than the top-level
				// ShellCommands, so ApplicationId and Open land at level + 3 here.
				xW.WriteStartElement("MailToProtocol");
				{
					if (item.MailToProtocol.Description != null)
					{
						XmlWriteWhiteSpace(xW, true, level + 2);
						xW.WriteElementString("Description", item.MailToProtocol.Description);
					}
					if (item.MailToProtocol.EditFlagsSpecified)
					{
						XmlWriteWhiteSpace(xW, true, level + 2);
						// EditFlags is a value type shown by its Specified flag and written with
						// plain ToString.
						xW.WriteElementString("EditFlags", item.MailToProtocol.EditFlags.ToString());
					}
					if (item.MailToProtocol.DefaultIcon != null)
					{
						XmlWriteWhiteSpace(xW, true, level + 2);
						xW.WriteElementString("DefaultIcon", item.MailToProtocol.DefaultIcon);
					}
					if (item.MailToProtocol.ShellCommands != null)
					{
						XmlWriteWhiteSpace(xW, true, level + 2);
						xW.WriteStartElement("ShellCommands");
						if (item.MailToProtocol.ShellCommands.ApplicationId != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("ApplicationId", item.MailToProtocol.ShellCommands.ApplicationId);
						}
						if (item.MailToProtocol.ShellCommands.Open != null)
						{
							XmlWriteWhiteSpace(xW, true, level + 3);
							xW.WriteElementString("Open", item.MailToProtocol.ShellCommands.Open);
						}
						XmlWriteWhiteSpace(xW, true, level + 2);
						xW.WriteEndElement();
					}
				}
				XmlWriteWhiteSpace(xW, true, level + 1);
				xW.WriteEndElement();

			}
			// Closes the EMail element at the same level it was opened with.
			XmlWriteWhiteSpace(xW, true, level);
			xW.WriteEndElement();

		}
	}
}
