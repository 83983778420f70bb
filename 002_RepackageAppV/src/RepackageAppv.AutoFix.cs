using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using RepackageAppV.IAPP;

namespace RepackageAppV
{
	public partial class RepackageAppv
    {
        // Everything else is based on these file and folder structures
		public string SourceAppVPackageFilePath;
		private string _TempFolder; // I think this should serve any appv repackaging need
		public string LastExtractProcessedFile;
        public string LastAnalyzeProcessedFile;

        public Ingredients ingredients;
		public FileSystemMetaData filesystemmetadata;
		public AppxManifest appxmanifest;
		public VRegClass virtualregistry;
        public RepackageAppV.IAPP.IAPP iapp;
        public DateTime TimeStamp4Write = new DateTime(0);
        public bool bIsUnpacked = false;

		// Unmanaged win32 code calls here
		private static System.Diagnostics.EventSourceCreationData mySourceData;

		/// <summary>
		/// The per-parameter LPStr marshalling overrides CharSet.Unicode, so these strings cross as
		/// ANSI. Only ProcessReadNextIngredientW passes wide strings.
		/// </summary>
		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private unsafe static extern IntPtr CreateUnPackageClass
		(
			[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder AppVFilename,
			[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder BaseUnpackFolder,
			[Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder log
		);

        [DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private unsafe static extern int GetFileCount
        (
            IntPtr PackageReader
        );

        [DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I4)]
        private unsafe static extern int GetLongestPath
        (
            IntPtr PackageReader
        );
        

		/// <summary>
		/// Each out StringBuilder needs capacity for at least the matching max_ value passed
		/// alongside it. size is passed in and read back.
		/// </summary>
		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.I8)]
		private unsafe static extern long ProcessReadNextIngredient
		(
			IntPtr PackageReader,
			[Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder packagefilename,
			[MarshalAs(UnmanagedType.I8), In()] long max_packagefilename,
			[Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder content_type,
			[MarshalAs(UnmanagedType.I8), In()] long max_content_type,
			[In, Out] ref ulong size,
			[Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder log,
			[MarshalAs(UnmanagedType.I8), In()] long max_log
		);

		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.I8)]
		private unsafe static extern long ProcessReadNextIngredientW
		(
			IntPtr PackageReader,
			[Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder packagefilename,
			[MarshalAs(UnmanagedType.I8), In()] long max_packagefilename,
			[Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder content_type,
			[MarshalAs(UnmanagedType.I8), In()] long max_content_type,
			[In, Out] ref ulong size,
			[Out, MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder log,
			[MarshalAs(UnmanagedType.I8), In()] long max_log
		);

		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private unsafe static extern bool GetAppxManifestFile
		(
			IntPtr PackageReader,
			[Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder packagefilename,
			[MarshalAs(UnmanagedType.I8), In()] long max_packagefilename,
			[Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder log,
			[MarshalAs(UnmanagedType.I8), In()] long max_log
		);

		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private unsafe static extern void CloseReader
		(
			IntPtr PackageReader
		);

		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private unsafe static extern IntPtr CreatePackageClass
		(
			[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder AppVFilename,
			[MarshalAs(UnmanagedType.I4)] int CompressionType,
			[Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder log
		);

		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.I8)]
		private unsafe static extern long ProcessWriteIngredient
		(
			IntPtr packageclass,
			[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder localfilename,
			[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder packagefilename,
			[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder content_type,
			[Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder log
		);

		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private unsafe static extern void SaveWithManifest
		(
			IntPtr packageclass, 
			[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder manifestfilename,
            [Out, MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder log
		);

		[DllImport("PkgWrap.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		private unsafe static extern void CloseWriter
		(
			IntPtr packageclass
		);

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		static extern uint SetFileShortName
		(
			[MarshalAs(UnmanagedType.SysInt)] IntPtr handle, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath
		);

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		static extern uint GetShortPathName
		(
			string lpszLongPath, [Out] StringBuilder lpszShortPath, uint cchBuffer
		);

		// Auto Fix
		public void AutoFix_AppCapabilitiesRegistration(string dotExtName)
		{
			// we need to see if we can find the EXT string key in the virtual registry
			VRegKey UserKey = virtualregistry.FindKey("REGISTRY\\USER\\[{AppVCurrentUserSID}]_Classes\\" + dotExtName);
			// Lookup order: the per-user classes key first, then machine Classes, then WOW6432Node
			// Classes. If the extension key is in none of them, nothing is changed.
			if (UserKey == null)
			{
				UserKey = virtualregistry.FindKey("REGISTRY\\MACHINE\\SOFTWARE\\Classes\\" + dotExtName);
			}
			if (UserKey == null)
			{
				UserKey = virtualregistry.FindKey("REGISTRY\\MACHINE\\SOFTWARE\\WOW6432Node\\Classes\\" + dotExtName);
			}
			if (UserKey != null)
			{
				// we are going to need the parent key of the EXT in the registry
				VRegKey classeskey = UserKey.ParentKey;
				// next, see if the EXT string key has a default value assigned as a progId
				bool ProgIdResolved = false;
				// An extension whose default value is non-empty already names its ProgId, so no
				// new ProgId is created.
				string DefaultValue = UserKey.DefaultValueString;
				if (DefaultValue != null && DefaultValue.Length > 0)
				{
					ProgIdResolved = true;
				}
				VRegKey ProgIdKey;
				VRegKey KeyItem;
				// the OpenWithProgIds will not resolve at all, it is just a reference to avaliable ProgId's.
				// We need to find an existing one to use, or make a new one up
				if (ProgIdResolved == false)
				{
					// next, let's take a stab at making a unique ProgIdString
					DefaultValue = MakeUniqueProgIdString(classeskey.FullKeyPath, dotExtName);
					// assign this to the UserKey in the registry
					virtualregistry.M_AddOrUpdateItem(UserKey, "@", DefaultValue);
					// The generated ProgId becomes both the extension's default value and its
					// OpenWithProgIDs default.
					VRegKey OpenWithProgIdsKey = virtualregistry.M_AddKey(UserKey, "OpenWithProgIDs");
					virtualregistry.M_AddOrUpdateItem(OpenWithProgIdsKey, "@", DefaultValue);
					// we need to copy the prog id key too, within HKCU to a machine wide key path
					ProgIdKey = virtualregistry.M_CopyKey(UserKey, classeskey.FullKeyPath + "\\" + DefaultValue);
					// lastly, we need to put this directly in the manifest
					AddNewProgIdToManifestFta(dotExtName, DefaultValue);
				}
				else
				{
					// This can be null when the named ProgId has no key. The association values
					// below then fall back to the ProgId string itself.
					ProgIdKey = virtualregistry.FindKey(classeskey.FullKeyPath + "\\" + DefaultValue);
				}
				// next, we need to see if there is an existing application capabilities resource in the manifest
				AppVManifestClasses.CT_ApplicationCapabilities CurrentAppCapabilitiesOfPackage = FindExitingApplicationCapabilitiesInManifest();
				bool bIsWow64 = false;
				// Without an existing capabilities extension, a new one is built. It is registered
				// under RegisteredApplications as DisplayName mapped to the capabilities path, and
				// its key is created at that path.
				if (CurrentAppCapabilitiesOfPackage == null)
				{
					// we need to add a new entry with the following information
					// Application name set to name
					// Path set to reference?
					CurrentAppCapabilitiesOfPackage = new AppVManifestClasses.CT_ApplicationCapabilities();
					CurrentAppCapabilitiesOfPackage.Reference = new AppVManifestClasses.CT_ApplicationCapabilitiesReference();
					CurrentAppCapabilitiesOfPackage.Reference.Name = this.appxmanifest.MemoryManifest.Properties.DisplayName;
					CurrentAppCapabilitiesOfPackage.Reference.Path = "SOFTWARE\\RegisteredApp.AutoGeneratedCapabilities\\" + this.appxmanifest.MemoryManifest.Properties.DisplayName;
					CurrentAppCapabilitiesOfPackage.UIEditing_IsEnabled = true;
					CurrentAppCapabilitiesOfPackage.UniqueIdentiyingString = (Guid.NewGuid()).ToString();
					AppVManifestClasses.CT_Extension CtExtentionItem = new AppVManifestClasses.CT_Extension();
					CtExtentionItem.Category = AppVManifestClasses.ST_ExtensionCategory.AppVApplicationCapabilities;
					CtExtentionItem.Item = CurrentAppCapabilitiesOfPackage;
					// add the new item to the manifest packages extensions item
					this.appxmanifest.MemoryManifest.Extensions.ExtensionList.Add(CtExtentionItem);
					RepackageAppV.IAPP.IAPP_ApplicationCapability ApplicationCapabilityIappItem = new IAPP.IAPP_ApplicationCapability(CurrentAppCapabilitiesOfPackage);
					this.iapp.ApplicationCapabilities.Items.Add(ApplicationCapabilityIappItem);
					// we need to dig a bit to update or make a key in the registry with nothing in it for this CT element...
					VRegKey RegApplication = virtualregistry.M_AddOrReturnKey("REGISTRY\\MACHINE\\SOFTWARE\\RegisteredApplications", true, false);
					virtualregistry.M_AddOrUpdateItem(RegApplication, CurrentAppCapabilitiesOfPackage.Reference.Name, CurrentAppCapabilitiesOfPackage.Reference.Path);
					// Now that those are set, we need to make the repeated reference path for the key entry
					KeyItem = virtualregistry.M_AddOrReturnKey("REGISTRY\\MACHINE\\" + CurrentAppCapabilitiesOfPackage.Reference.Path, true, false);
				}
				else
				{
					// we need to dig into the package to get the capabilities application information to create the association
					if (CurrentAppCapabilitiesOfPackage.CapabilityGroup != null && CurrentAppCapabilitiesOfPackage.CapabilityGroup.CapabilitiesWow64 != null)
					{
						// When the existing capabilities carry a Wow64 group, the native path is
						// tried first, then the Wow6432Node form. Replace is case-sensitive, so
						// only the exact spelling "Software\" gets the Wow6432Node segment
						// inserted.
						bIsWow64 = true;
						KeyItem = virtualregistry.FindKey("REGISTRY\\MACHINE\\" + CurrentAppCapabilitiesOfPackage.Reference.Path);
						if (KeyItem == null)
						{
							KeyItem = virtualregistry.M_AddOrReturnKey("REGISTRY\\MACHINE\\" + CurrentAppCapabilitiesOfPackage.Reference.Path.Replace("Software\\", "Software\\Wow6432Node\\"), true, false);
						}
					}
					else
					{
						KeyItem = virtualregistry.M_AddOrReturnKey("REGISTRY\\MACHINE\\" + CurrentAppCapabilitiesOfPackage.Reference.Path, true, false);
					}
					// so we have a key, we need to make a name, description and the file association stuff			
				}
				virtualregistry.M_AddOrUpdateItem(KeyItem, "ApplicationName", this.appxmanifest.MemoryManifest.Properties.DisplayName);
				virtualregistry.M_AddOrUpdateItem(KeyItem, "ApplicationDescription", this.appxmanifest.MemoryManifest.Properties.DisplayName);
				VRegKey FileAssociateSubKey = virtualregistry.M_AddOrReturnKey(KeyItem.FullKeyPath + "\\FileAssociations", true, false);
				// The value name is the extension, for example ".txt", and its data is the ProgId
				// name.
				virtualregistry.M_AddOrUpdateItem(FileAssociateSubKey, dotExtName, ProgIdKey != null ? ProgIdKey.KeyName : DefaultValue);

				// We need to modify some XML entries
				// FirstUp, there can be a CapabilityGroup if there are already CapabilityGroup entries.
				// there aren't here, so we just make one up
				if (CurrentAppCapabilitiesOfPackage.CapabilityGroup == null)
				{
					CurrentAppCapabilitiesOfPackage.CapabilityGroup = new AppVManifestClasses.CT_ApplicationCapabilitiesCapabilityGroup();
				}
				// Now, there can be the possiblity of a Wow64 based resgistration key, overwhich the x86 application will search once. 
				// Because the sequence is first search the 64bit native applications, THEN the 86* ones..
				AppVManifestClasses.CT_ApplicationCapabilitiesCapabilities Capabilities = new AppVManifestClasses.CT_ApplicationCapabilitiesCapabilities();
				// The association goes into the Wow64 capabilities only when an existing Wow64
				// group was found above; otherwise it goes into the native ones.
				if (bIsWow64 == false)
				{
					if (CurrentAppCapabilitiesOfPackage.CapabilityGroup.Capabilities == null)
					{
						Capabilities = CurrentAppCapabilitiesOfPackage.CapabilityGroup.Capabilities = new AppVManifestClasses.CT_ApplicationCapabilitiesCapabilities();
					}
					else
					{
						Capabilities = CurrentAppCapabilitiesOfPackage.CapabilityGroup.Capabilities;
					}
				}
				else
				{
					if (CurrentAppCapabilitiesOfPackage.CapabilityGroup.CapabilitiesWow64 == null)
					{
						Capabilities = CurrentAppCapabilitiesOfPackage.CapabilityGroup.CapabilitiesWow64 = new AppVManifestClasses.CT_ApplicationCapabilitiesCapabilities();
					}
					else
					{
						Capabilities = CurrentAppCapabilitiesOfPackage.CapabilityGroup.CapabilitiesWow64;
					}
				}
				if (Capabilities.Name == null)
				{
					Capabilities.Name = new AppVManifestClasses.CT_RegistryValueStringWithEncoding(this.appxmanifest.MemoryManifest.Properties.DisplayName);
				}
				if (Capabilities.Description == null)
				{
					Capabilities.Description = new AppVManifestClasses.CT_RegistryValueStringWithEncoding(this.appxmanifest.MemoryManifest.Properties.DisplayName);
				}
				// The array is grown by one and the new association appended last. With two
				// existing entries the array holds 3 and the new one sits at index 2. An extension
				// already listed gets a second entry.
				int NumCapabilities = 1;
				if (Capabilities.FileAssociationList != null)
				{
					NumCapabilities += Capabilities.FileAssociationList.Length;
				}
				AppVManifestClasses.CT_ApplicationCapabilitiesFileAssociation[] CurrentCapabilities = new AppVManifestClasses.CT_ApplicationCapabilitiesFileAssociation[NumCapabilities];
				int indexCurrCap = 0;
				if (Capabilities.FileAssociationList != null)
				{
					foreach (AppVManifestClasses.CT_ApplicationCapabilitiesFileAssociation capab in Capabilities.FileAssociationList)
					{
						CurrentCapabilities[indexCurrCap] = Capabilities.FileAssociationList[indexCurrCap];
						indexCurrCap++;
					}
				}
				AppVManifestClasses.CT_ApplicationCapabilitiesFileAssociation NewAssoication = new AppVManifestClasses.CT_ApplicationCapabilitiesFileAssociation();
				NewAssoication.Extension = dotExtName;
				NewAssoication.ProgID = ProgIdKey != null ? ProgIdKey.KeyName : DefaultValue;
				CurrentCapabilities[indexCurrCap] = NewAssoication;
				Capabilities.FileAssociationList = CurrentCapabilities;
			}
			return;
		}

		/// <summary>
		/// Removes only the first FTA extension whose name matches exactly, case-sensitively.
		/// </summary>
		public void AutoFix_DeletionFTA(string dotExtName)
		{
			// look for an FTA file extension with this item and remove it
			foreach (AppVManifestClasses.CT_Extension Pkg_Extension in this.appxmanifest.MemoryManifest.Extensions.ExtensionList)
			{
				if (Pkg_Extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVFileTypeAssociation)
				{
					if ((Pkg_Extension.Item as AppVManifestClasses.CT_FileTypeAssociation).FileExtension.Name.Equals(dotExtName))
					{
						this.appxmanifest.MemoryManifest.Extensions.ExtensionList.Remove(Pkg_Extension);
						// The break is required: continuing the foreach after Remove would throw
						// because the list was modified.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Tries "ProgId.Auto.&lt;ext&gt;", then "_1" through "_99", and returns the first name
		/// with no key under the classes key. With ".txt" the first try is "ProgId.Auto..txt". If
		/// all 100 are taken, the "_99" name is returned even though it exists.
		/// </summary>
		internal string MakeUniqueProgIdString(string classeskeystring, string fta)
		{
			string newStr = "";
			for (int i = 0; i < 100; i++)
			{
				if (i == 0)
				{
					newStr = "ProgId.Auto." + fta;
				}
				else
				{
					newStr = "ProgId.Auto." + fta + "_" + i.ToString();
				}
				VRegKey ProgIdKey = virtualregistry.FindKey(classeskeystring + "\\" + newStr);
				if (ProgIdKey == null)
				{
					return newStr;
				}
			}
			return newStr;
		}

		/// <summary>
		/// Every file-extension FTA whose name matches exactly gets the ProgId set, not just the
		/// first.
		/// </summary>
		internal void AddNewProgIdToManifestFta(string fta, string ProgIdName)
		{
			foreach (AppVManifestClasses.CT_Extension pkg_extension in this.appxmanifest.MemoryManifest.Extensions.ExtensionList)
			{
				if (pkg_extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVFileTypeAssociation)
				{
					AppVManifestClasses.CT_FileTypeAssociation toaddFTA = pkg_extension.Item as AppVManifestClasses.CT_FileTypeAssociation;
					if (toaddFTA.IsFext && toaddFTA.FileExtension.Name == fta)
					{
						toaddFTA.FileExtension.ProgId = ProgIdName;
						string[] NewOpenWithProgIds;
						if (toaddFTA.FileExtension.OpenWithProgIds == null)
						{
							NewOpenWithProgIds = new string[1];
							NewOpenWithProgIds[0] = ProgIdName;
						}
						else
						{
							NewOpenWithProgIds = new string[toaddFTA.FileExtension.OpenWithProgIds.Length + 1];
							for (int i = 0; i < toaddFTA.FileExtension.OpenWithProgIds.Length; i++)
							{
								NewOpenWithProgIds[i] = toaddFTA.FileExtension.OpenWithProgIds[i];
							}
							NewOpenWithProgIds[NewOpenWithProgIds.Length - 1] = ProgIdName;
						}
						toaddFTA.ProgId = new AppVManifestClasses.CT_FtaProgId();
						toaddFTA.ProgId.Name = ProgIdName;
					}
				}
			}
		}

		/// <summary>
		/// Only the first capabilities extension is returned. The "as" cast yields null if its item
		/// is of another type.
		/// </summary>
		internal AppVManifestClasses.CT_ApplicationCapabilities FindExitingApplicationCapabilitiesInManifest()
		{
			foreach (AppVManifestClasses.CT_Extension pkg_extension in this.appxmanifest.MemoryManifest.Extensions.ExtensionList)
			{
				if (pkg_extension.Category == AppVManifestClasses.ST_ExtensionCategory.AppVApplicationCapabilities)
				{
					return (pkg_extension.Item as AppVManifestClasses.CT_ApplicationCapabilities);
				}
			}
			// we found nothing, so return nothing
			return null;
		}

		/// <summary>
		/// Flotsam ingredients leave both the ingredient list and the file-system metadata. Marked
		/// folders are removed only from the metadata. Each entry adds one to the count.
		/// </summary>
		public int AutoFix_CleanupFiles(PackageAnalysis pkgAnalysis)
		{
			int nFixes = 0;
			// remove the Ingredients from the package
			foreach (Analyzed_FileSystemFlotsamIngredient IngredientAnalysis in pkgAnalysis.Analyzed_FileSystemFlotsam.IngredientsForRemoval)
			{
				this.ingredients.IngredientList.Remove(IngredientAnalysis.FlotsamIngredient);
				this.filesystemmetadata.RemoveFromAllListsEntryFor(IngredientAnalysis.FlotsamIngredient.PackageName, true);
                IngredientAnalysis.FixApplied = true;
				nFixes++;
			}
			// remove all of the files within flotsam marked folders also
			foreach (Analyzed_FileSystemFlotsamMarkedFolder IngredientAnalysis in pkgAnalysis.Analyzed_FileSystemFlotsam.MarkedFoldersForRemoval)
			{
				this.filesystemmetadata.RemoveFromAllListsEntryFor(IngredientAnalysis.FolderIngredient, true);
                IngredientAnalysis.FixApplied = true;
				nFixes++;
			}
			return nFixes;
		}

		public int AutoFix_CleanupInstallerCache(PackageAnalysis pkgAnalysis)
		{
			int nFixes = 0;
			foreach (Analyzed_InstallerCacheFile AnalyzedFile in pkgAnalysis.AnalyzedInstallerCache.Items)
			{
				// we don't really know whether an installer cache file should be left in the package or not.. so for now, we'll
				// assume that the cache installer file can be removed safely if it
				// is not referenced by any file OR registry entry
				if (!AnalyzedFile.ReferencedBySomething)
				{
					Ingredient fileingredient = null;
					// Token brackets and quotes are stripped and the result upper-cased on both
					// sides, so "[{Token}]\a.msi" and "{[TOKEN]}\A.MSI" both become "TOKEN\A.MSI".
					// The first matching ingredient wins.
					string formattedpath = AnalyzedFile.Path.Replace("{[", "").Replace("]}", "").Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper();
					foreach (Ingredient ing in this.ingredients.IngredientList)
					{
						if (ing.PackageName.Replace("{[", "").Replace("]}", "").Replace("[{", "").Replace("}]", "").Replace("\"", "").ToUpper().Equals(formattedpath))
						{
							fileingredient = ing;
							break;
						}
					}
					// we should have the matching file if there was a match, then go about deleting it from the file system and the
					// ingredients list
					if (fileingredient != null)
					{
						// remove the file physically
						if (System.IO.File.Exists(fileingredient.SourceName))
						{
							// The extracted file is deleted from disk as well as from the lists,
							// so it cannot be restored from this session's temp folder.
							System.IO.File.Delete(fileingredient.SourceName);
						}
						// now remove it from the appv metadata lists
						this.ingredients.IngredientList.Remove(fileingredient);
						this.filesystemmetadata.RemoveFromAllListsEntryFor(fileingredient.PackageName, true);
						nFixes++;
					}
				}
			}
			return nFixes;
		}

		public int AutoFix_CleanupLogs(PackageAnalysis pkgAnalysis)
		{
			int nFixes = 0;
			// Only log entries that resolved to an ingredient are removed and counted.
			foreach (Analyzed_DotNet_Log AnalzedFileSystemItem in pkgAnalysis.AnalyzedDotNetLogs.DotNetLogs)
			{
				if (AnalzedFileSystemItem.ing != null)
				{
					// remove this file from the ingredients and the filesustem manifests
					this.ingredients.IngredientList.Remove(AnalzedFileSystemItem.ing);
					this.filesystemmetadata.RemoveFromAllListsEntryFor(AnalzedFileSystemItem.ing.PackageName, true);
					AnalzedFileSystemItem.FixApplied = true;
					nFixes++;
				}
			}
			return nFixes;
		}

        /// <summary>
        /// Values are deleted before keys, and each entry counts as one fix.
        /// </summary>
        public int AutoFix_CleanupRegistry(PackageAnalysis pkgAnalysis)
		{
            int nFixes = 0;
            // Remove all of the ITEMs in the Items list
            foreach (Analyzed_RegistryFlotsamItem AItemAnalysis in pkgAnalysis.AnalyzedRegistryFlotsam.ItemsForRemoval)
            {
                this.virtualregistry.M_DeleteItem(AItemAnalysis.item);
                AItemAnalysis.FixApplied = true;
                nFixes++;
            }
            // Remove all of the KEYs in the Keys list
            foreach (Analyzed_RegistryFlotsamKey AKeyAnalysis in pkgAnalysis.AnalyzedRegistryFlotsam.KeysForRemoval)
            {
                this.virtualregistry.M_DeleteKey(AKeyAnalysis.key);
                AKeyAnalysis.FixApplied = true;
                nFixes++;
            }
            return nFixes;
		}

        /// <summary>
        /// Unlike the other cleanups, FixApplied is not set for these entries.
        /// </summary>
        public int AutoFix_CleanupWMI(PackageAnalysis pkgAnalysis)
        {
            int nFixes = 0;
            // remove the Ingredients from the package
            foreach (Ingredient IngredientAnalysis in pkgAnalysis.AnalyzedWmiFlotsam.FlotsamIngredients)
            {
                this.ingredients.IngredientList.Remove(IngredientAnalysis);
                this.filesystemmetadata.RemoveFromAllListsEntryFor(IngredientAnalysis.PackageName, true);
                nFixes++;
            }
            // remove all of the files within wmi marked folders also
            foreach (Analyzed_WmiPerfFlotsamMarkedFolder IngredientAnalysis in pkgAnalysis.AnalyzedWmiFlotsam.FlotsamMarkedFolders)
            {
                this.filesystemmetadata.RemoveFromAllListsEntryFor(IngredientAnalysis.FolderName, true);
                nFixes++;
            }
            return nFixes;
        }

		/// <summary>
		/// The count adds the number of registry strings rewritten plus one per short name fixed.
		/// Entries already marked fixed are skipped.
		/// </summary>
		public int AutoFix_FileSystemManifestShortNames(PackageAnalysis pkgAnalysis)
		{
			int nFixes = 0;
            // Set the short names as expected in the filemanifest file (done first)
            foreach (Analyze_FileSystemManifestShortName ShortNameFix in pkgAnalysis.Analyzed_FileSystemManifestShortNames.BadShortNames)
            {
				try
				{
					if (!ShortNameFix.FixApplied)
					{
						// replace the short name in the file system metadata lists
						this.filesystemmetadata.ReplaceFromAllListsEntryShortName(ShortNameFix.OriginalShortName, ShortNameFix.ReplacementShortName);
						// update the registry also, for its entry of shortname
						nFixes += this.virtualregistry.M_ReplaceFromStringValues(ShortNameFix.OriginalShortName, ShortNameFix.ReplacementShortName);
                        // go to FIXED!
                        ShortNameFix.FixApplied = true;
						// A failure in one entry is swallowed so the rest still run. FixApplied
						// stays false for it, so a later call retries it.
						nFixes++;
					}
				}
				catch
				{

				}
            }
            return nFixes;
		}

		public int AutoFix_MissingShellExtensions(PackageAnalysis pkgAnalysis)
		{
			// not supporting this fix yet..
			return 0;
		}

		/// <summary>
		/// These Remove* fixes only clear the enabled flag, leaving the items in place. Only items
		/// that were enabled are counted, so repeat calls return 0.
		/// </summary>
		public int AutoFix_RemoveBHOs()
		{
			// for all BHO items (with their COM components), set the codes to disabled
			int nFixes = 0;
			foreach (RepackageAppV.IAPP.IAPP_BrowserPlugin Bho in iapp.BrowserPlugins.Items_BrowserHelper)
			{
				if (Bho.CtItem.UIEditing_IsEnabled)
				{
					Bho.CtItem.UIEditing_IsEnabled = false;
					nFixes++;
				}
			}
			return nFixes;
		}

		public int AutoFix_RemoveFonts()
		{
			// for all font items, set them to disabled
			int nFixes = 0;
			foreach (RepackageAppV.IAPP.IAPP_Font FontPlugin in iapp.Fonts.Items)
			{
				if (FontPlugin.UIEditing_IsEnabled)
				{
					FontPlugin.UIEditing_IsEnabled = false;
					nFixes++;
				}
			}
			return nFixes;
		}

		public int AutoFix_RemoveOSTags()
		{
			int nFixes = 0;
			// for all OSTags..  should we blow them all away?  I presume so..
			if (this.appxmanifest != null &&
				this.appxmanifest.MemoryManifest != null &&
				this.appxmanifest.MemoryManifest.Prerequisites != null &&
				this.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes != null &&
				this.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes.TargetOS != null
				)
			{
				// The count is the number of TargetOS entries dropped with the node.
				nFixes = this.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes.TargetOS.Length;
				// note here: setting this to null will REMOVE the node in the XML file in memory
				this.appxmanifest.MemoryManifest.Prerequisites.APPV_TargetOSes = null;
			}
			return nFixes;
		}

		public int AutoFix_RemovePolicies()
		{
			// it's really easy to just clean out the erroneous Machine\USER\Policies within the virtual registry..
			// since the source and destination will always be identical this is pretty easy to do
			// look for all of the policies..
			int nFixes = 0;
			// The whole key is deleted at each root found. Only named values in its subkeys are
			// counted; values directly on the root are not.
			string[] PolicyRoot = new string[]{	"Registry\\MACHINE\\Software\\Policies",
												"Registry\\MACHINE\\Software\\Wow6432Node\\Policies",
												"Registry\\USER\\.DEFAULT\\Software\\Policies",
												"Registry\\USER\\.DEFAULT\\Software\\Wow6432Node\\Policies",
												"Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Policies",
												"Registry\\USER\\[{AppVCurrentUserSID}]\\Software\\Wow6432Node\\Policies"
												};
			if (this.virtualregistry != null)
			{
				foreach (string policyroot in PolicyRoot)
				{
					VRegKey FoundKey = this.virtualregistry.FindKey(policyroot);
					// count the policy values below the key, then remove the whole key
					if (FoundKey != null)
					{
						if (FoundKey.SubKeys != null)
						{
							foreach (VRegKey SubKeyItem in FoundKey.SubKeys)
							{
								nFixes += AutoFixRemovePolicyKey_FindRecursive(SubKeyItem);
							}
						}
						this.virtualregistry.M_DeleteKey(FoundKey);
					}
				}
			}
			return nFixes;
		}

		/// <summary>
		/// Counts named values in the key and all its subkeys. The default "@" value is not
		/// counted.
		/// </summary>
		internal int AutoFixRemovePolicyKey_FindRecursive(VRegKey keyitem)
		{
			int nFixes = 0;
			if (keyitem.SubKeys != null)
			{
				foreach (VRegKey SubKeyItem in keyitem.SubKeys)
				{
					nFixes += AutoFixRemovePolicyKey_FindRecursive(SubKeyItem);
				}
			}
			// we still need to let the caller know we found the key..
			if (keyitem.SubItems != null)
			{
				foreach (VRegItem ItemObj in keyitem.SubItems)
				{
					if (ItemObj.Name != null && !ItemObj.Name.Equals("@"))
					{
						nFixes++;
					}
				}
			}
			return nFixes;
		}

		public void AutoFix_RemovePolicy(VRegItem policyitem)
		{
			// The parent is captured before the item is deleted, because the climb below starts
			// from it.
			VRegKey ParentKeyItem = policyitem.ParentKey;
			this.virtualregistry.M_DeleteItem(policyitem);
			// cleanout keys that no longer have an item if they are empty also
			if ((ParentKeyItem.SubKeys == null ||
				ParentKeyItem.SubKeys.Count == 0))
			{
				bool bCheckRecursiveKey = false;
				if (ParentKeyItem.SubItems == null)
				{
					bCheckRecursiveKey = true;
				}
				else if (ParentKeyItem.SubItems.Count == 0)
				{
					bCheckRecursiveKey = true;
				}
				else if (ParentKeyItem.SubItems.Count == 1 && ParentKeyItem.SubItems[0].Name.Equals("@"))
				{
					bCheckRecursiveKey = true;
				}
				if (bCheckRecursiveKey == true)
				{
					AutoFix_CleanupEmptyKeys(ParentKeyItem);
				}
			}
		}

		// another support function, where if there are no more subkeys, and no items, that we remove this entire key.. recursive
		// and can lead to the whole XML being wiped, or the XML deleting this entry as modified when it step back down the recursive
		// stack of calls..
		private void AutoFix_CleanupEmptyKeys(VRegKey key)
		{
			// Deletion climbs while keys are empty. A key with no parent is never deleted, which
			// stops the recursion at the root.
			if (key.SubKeys == null ||
				key.SubKeys.Count == 0)
			{
				if (key.SubItems == null ||
					key.SubItems.Count == 0 ||
					(key.SubItems.Count == 1 && "@".Equals(key.SubItems[0].Name)))
				{
					// we need to delete the item and go to the parent key
					VRegKey ParentKeyItem = key.ParentKey;
					if (ParentKeyItem != null)
					{
						// The parent is read before deleting, since the deleted key is no longer
						// used after this.
						this.virtualregistry.M_DeleteKey(key);
						AutoFix_CleanupEmptyKeys(ParentKeyItem);
					}
				}
			}
		}

		public int AutoFix_RemoveShellExs(bool RemoveAssociatedCOM)
		{
			// more support for easy management, remove that shell stuff
			int nFixes = 0;
			// Every shell extension is disabled and counted, even one that was already disabled.
			foreach (IAPP_ShellExtension ShellExObject in iapp.ShellExtensions.Items)
			{
				// the name of everything is essential useless now, we may need shell ex to get covered over some way though.  Let's 
				// start by assuming that each shell extension is completely unique and seperate from other shell extensions, and
				// that just by disabling the shell extension we disable the COM object..
				ShellExObject.UIEditing_IsEnabled = false;
				nFixes++;
				if (RemoveAssociatedCOM)
				{
					// if the COM object is associated with a ShellEx, then we should disable the COM also
					foreach (IAPP_COM ShellExCOMObject in iapp.COMs.Items)
					{
						// first. they don't match if they are not the same bitness...
						bool COMMatched = false;
						// A COM object matches when its x86 or its x64 class id equals the shell
						// extension's class id of the same bitness. Empty class ids on the COM
						// side never match.
						if (ShellExCOMObject.CtItem.x86 != null && ShellExObject.CtItem.COM.x86 != null)
						{
							if (ShellExCOMObject.CtItem.x86.Class != null && ShellExObject.CtItem.COM.x86.Class != null)
							{
								if (ShellExCOMObject.CtItem.x86.Class.ClassId != null && ShellExCOMObject.CtItem.x86.Class.ClassId.Length > 0)
								{
									if (ShellExObject.CtItem.COM.x86.Class.ClassId != null && ShellExCOMObject.CtItem.x86.Class.ClassId.Equals(ShellExObject.CtItem.COM.x86.Class.ClassId))
									{
										COMMatched = true;
									}
								}
							}
						}
						if (ShellExCOMObject.CtItem.x64 != null && ShellExObject.CtItem.COM.x64 != null)
						{
							if (ShellExCOMObject.CtItem.x64.Class != null && ShellExObject.CtItem.COM.x64.Class != null)
							{
								if (ShellExCOMObject.CtItem.x64.Class.ClassId != null && ShellExCOMObject.CtItem.x64.Class.ClassId.Length > 0)
								{
									if (ShellExObject.CtItem.COM.x64.Class.ClassId != null && ShellExCOMObject.CtItem.x64.Class.ClassId.Equals(ShellExObject.CtItem.COM.x64.Class.ClassId))
									{
										COMMatched = true;
									}
								}
							}
						}
						// We have the COM object, and it is a match, take the same action.. disable it
						// we do this within the Object within the Actual AppV Manifest.. because the Wow64 feature of APPV
						// will allow any 86 bit application to find entries in this key too.. which could shoot your eye out!
						if (COMMatched)
						{
							ShellExCOMObject.CtItem.UIEditing_IsEnabled = false;
						}
					}
				}
			}
			return nFixes;
		}

		public int AutoFix_RemoveShortcuts()
		{
			// Remove Shortcuts from the Package
			int nFixes = 0;
			foreach (RepackageAppV.IAPP.IAPP_Shortcut Shortcut in iapp.Shortcuts.Items)
			{
				if (Shortcut.UIEditing_IsEnabled)
				{
					Shortcut.UIEditing_IsEnabled = false;
					nFixes++;
				}
			}
			return nFixes;
		}

		public int AutoFix_RemoveSXSs()
		{
			// Remove SXS from the Package
			int nFixes = 0;
			foreach (RepackageAppV.IAPP.IAPP_SxSAssembly Sxs in iapp.SxSAssemblies.Items)
			{
				if (Sxs.CtItem.UIEditing_IsEnabled)
				{
					Sxs.CtItem.UIEditing_IsEnabled = false;
					nFixes++;
				}
			}
			return nFixes;
		}

		public int AutoFix_RemoveURLs()
		{
			// for all URL items, set them to disabled
			int nFixes = 0;
			foreach (RepackageAppV.IAPP.IAPP_URL URL in iapp.URLs.Items)
			{
				if (URL.UIEditing_IsEnabled)
				{
					URL.UIEditing_IsEnabled = false;
					nFixes++;
				}
			}
			return nFixes;
		}

		public int AutoFix_RemoveFTAs(bool alsoShellEx)
		{
			int nFixes = 0;
			// for all FTA items, set the UIEdit to disabled
			foreach (RepackageAppV.IAPP.IAPP_FTA FTA in iapp.FTAs.Items)
			{
				if (FTA.UIEditing_IsEnabled)
				{
					FTA.UIEditing_IsEnabled = false;
					nFixes++;
				}
			}
			if (alsoShellEx)
			{
				// if we also delete the FTAs then we need to delete the Shell Extensions for this extension also
				foreach (IAPP_ShellExtension shellex in iapp.ShellExtensions.Items)
				{
					shellex.UIEditing_IsEnabled = false;
				}
			}
			return nFixes;
		}
	}

}
