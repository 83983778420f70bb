/*
 * Builds an in-memory, cross-referenced model of an App-V package from its manifest, its
 * ingredient (file) list and its virtual registry. Populate runs fixed stages in order:
 * application IDs first, then manifest extensions sorted into per-category collections, then
 * child-process termination entries, then executable files and foreground apps from ingredients,
 * then services from the registry, and last asset intelligence properties. Later stages look up
 * the application IDs and foreground apps that earlier stages filled, so the order matters. The
 * child-process stage also writes new entries back into the manifest. Extension, child-process,
 * service-reading and reference-linking steps catch exceptions and write them to the event log, so
 * one bad entry does not stop the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppVManifestClasses;

using System.ComponentModel;

namespace RepackageAppV.IAPP
  {
  /// <summary>
  /// Root of the model. It owns one collection per package feature, each created with the instance
  /// and exposed through a get-only property, so callers always see the same collection objects
  /// that Clear and Populate fill.
  /// </summary>
  public class IAPP
    {
    private IAPP_AppIds _AppIds = new IAPP_AppIds();
    public IAPP_AppIds AppIds
      {
      get
        {
        return _AppIds;
        }
      }

    private IAPP_ExecutableFiles _ExecutableFiles = new IAPP_ExecutableFiles();
    public IAPP_ExecutableFiles ExecutableFiles
      {
      get
        {
        return _ExecutableFiles;
        }
      }

    private IAPP_Shortcuts _Shortcuts = new IAPP_Shortcuts();
    public IAPP_Shortcuts Shortcuts
      {
      get
        {
        return _Shortcuts;
        }
      }

    private IAPP_FTAs _FTAs = new IAPP_FTAs();
    public IAPP_FTAs FTAs
      {
      get
        {
        return _FTAs;
        }
      }

    private IAPP_COMs _COMs = new IAPP_COMs();
    public IAPP_COMs COMs
      {
      get
        {
        return _COMs;
        }
      }

    private IAPP_URLs _URLs = new IAPP_URLs();
    public IAPP_URLs URLs
      {
      get
        {
        return _URLs;
        }
      }

    private IAPP_SoftwareClients _SoftwareClients = new IAPP_SoftwareClients();
    public IAPP_SoftwareClients SoftwareClients
      {
      get
        {
        return _SoftwareClients;
        }
      }

    private IAPP_ApplicationCapabilities _ApplicationCapabilities = new IAPP_ApplicationCapabilities();
    public IAPP_ApplicationCapabilities ApplicationCapabilities
      {
      get
        {
        return _ApplicationCapabilities;
        }
      }

    private IAPP_AppPaths _AppPaths = new IAPP_AppPaths();
    public IAPP_AppPaths AppPaths
      {
      get
        {
        return _AppPaths;
        }
      }

    private IAPP_Fonts _Fonts = new IAPP_Fonts();
    public IAPP_Fonts Fonts
      {
      get
        {
        return _Fonts;
        }
      }

    private IAPP_EnvironmentVariables _EnvironmentVariables = new IAPP_EnvironmentVariables();
    public IAPP_EnvironmentVariables EnvironmentVariables
      {
      get
        {
        return _EnvironmentVariables;
        }
      }

    private IAPP_SxSAssemblies _SxSAssemblies = new IAPP_SxSAssemblies();
    public IAPP_SxSAssemblies SxSAssemblies
      {
      get
        {
        return _SxSAssemblies;
        }
      }

    private IAPP_ShellExtensions _ShellExtensions = new IAPP_ShellExtensions();
    public IAPP_ShellExtensions ShellExtensions
      {
      get
        {
        return _ShellExtensions;
        }
      }

    private IAPP_BrowserPlugins _BrowserPlugins = new IAPP_BrowserPlugins();
    public IAPP_BrowserPlugins BrowserPlugins
      {
      get
        {
        return _BrowserPlugins;
        }
      }

    private IAPP_ActiveXs _ActiveXs = new IAPP_ActiveXs();
    public IAPP_ActiveXs ActiveXs
      {
      get
        {
        return _ActiveXs;
        }
      }

    /// <summary>
    /// Receives entries from shortcuts, file type associations and URL protocols during extension
    /// parsing, and from executable ingredients that match no application ID.
    /// </summary>
    private IAPP_ForegroundApps _ForegroundApps = new IAPP_ForegroundApps();
    public IAPP_ForegroundApps ForegroundApps
      {
      get
        {
        return _ForegroundApps;
        }
      }

    /// <summary>
    /// Holds services declared as manifest extensions and, afterwards, services found only in the
    /// virtual registry.
    /// </summary>
    private IAPP_VServices _VServices = new IAPP_VServices();
    public IAPP_VServices VServices
      {
      get
        {
        return _VServices;
        }
      }

    /// <summary>
    /// Mixes entries read from the manifest with entries generated for application IDs the manifest
    /// did not list; the boolean passed to each entry's constructor differs between the two
    /// sources.
    /// </summary>
    private IAPP_TerminateChildProcesses _TerminateChildProcesses = new IAPP_TerminateChildProcesses();
    public IAPP_TerminateChildProcesses TerminateChildProcesses
      {
      get
        {
        return _TerminateChildProcesses;
        }
      }

    private IAPP_AssetIntels _AssetIntels = new IAPP_AssetIntels();
    public IAPP_AssetIntels AssetIntels
      {
      get
        {
        return _AssetIntels;
        }
      }

    /// <summary>
    /// Empties every collection in place without replacing it, so references already handed out
    /// stay valid. Populate only adds, so this is what resets the model before it is filled again.
    /// </summary>
    public void Clear()
      {
      _AppIds.Clear();
      _ExecutableFiles.Clear();
      _Shortcuts.Clear();

      _FTAs.Clear();
      _COMs.Clear();
      _URLs.Clear();
      _SoftwareClients.Clear();
      _ApplicationCapabilities.Clear();
      _AppPaths.Clear();
      _Fonts.Clear();
      _EnvironmentVariables.Clear();
      _SxSAssemblies.Clear();
      _ShellExtensions.Clear();
      _BrowserPlugins.Clear();
      _ActiveXs.Clear();
      _ForegroundApps.Clear();
      _VServices.Clear();
      _TerminateChildProcesses.Clear();
      _AssetIntels.Clear();
      }

    /// <summary>
    /// Fills all collections in stage order. start and end are multiplied by 100, and the span is
    /// cut into ten equal steps; extension parsing gets five of them and every other stage gets
    /// one. Example: start 1 and end 2 give 100 to 200 in steps of 10, so AppIds report 100 to 110,
    /// extensions 110 to 160, child processes 160 to 170, ingredients 170 to 180, services 180 to
    /// 190 and asset data 190 to 200.
    /// </summary>
    public void Populate(Ingredients ingredients, AppxManifest appxmanifest, VRegClass virtualRegistry, BackgroundWorker bgw, int start, int end)
      {
      double loopStart = start * 100;
      double loopEnd = end * 100;
      double loopStep = (loopEnd - loopStart) / 10;

      if (bgw != null)
        bgw.ReportProgress((int)loopStart);


      #region Populate_AppIDs
      // Must run first: the extension, child-process and ingredient stages look application IDs up
      // in _AppIds, and a missing ID simply leaves that link out.
      Populate_AppIDs(appxmanifest, bgw, loopStart + loopStep * 0, loopStart + loopStep * 1);
      #endregion

      #region Populate_Extensions
      Populate_Extensions(appxmanifest, ingredients, bgw, loopStart + loopStep * 1, loopStart + loopStep * 6);
      #endregion

      #region Populate_TerminateChildProcesses
      Populate_TerminateChildProcesses(appxmanifest, bgw, loopStart + loopStep * 6, loopStart + loopStep * 7);
      #endregion

      #region Populate_ForegroundApps from Ingredients
      // Runs after extension parsing because it adjusts sizes on foreground apps that shortcuts
      // and associations created.
      Populate_FGApps_FromIngredients(ingredients, bgw, loopStart + loopStep * 7, loopStart + loopStep * 8);
      #endregion

      #region Populate_Services from VReg 
      // Runs after extension parsing so that services already declared in the manifest are skipped
      // by name.
      Populate_Services_FromReg(virtualRegistry, bgw, loopStart + loopStep * 8, loopStart + loopStep * 9);
      #endregion

      #region Populate_AssetIntels from Manifest
      Populate_AssetIntels_FromManifest(appxmanifest, bgw, loopStart + loopStep * 9, loopEnd);
      #endregion

      if (bgw != null)
        bgw.ReportProgress((int)loopEnd);
      }

    /// <summary>
    /// Populate AppIds 
    /// </summary>
    /// <param name="appxmanifest"></param>
    /// <param name="bgw"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    private void Populate_AppIDs(AppxManifest appxmanifest, BackgroundWorker bgw, double start, double end)
      {
      if (bgw != null)
        bgw.ReportProgress((int)start);

      // Wraps each manifest application in an IAPP_AppId; the collection keeps them sorted by Id
      // and drops duplicate Ids. Nothing is added when the Applications element or its array is
      // null.
      if (appxmanifest.MemoryManifest.Applications != null && appxmanifest.MemoryManifest.Applications.Application != null)
        foreach (CT_Application addApp in appxmanifest.MemoryManifest.Applications.Application)
          _AppIds.Add(addApp);

      if (bgw != null)
        bgw.ReportProgress((int)end);
      }

    /// <summary>
    /// Dispatches each manifest extension by category into its collection, linking shortcuts and
    /// file type associations to application IDs and feeding foreground apps. Progress is spread
    /// evenly per extension and reported every tenth one. With 25 extensions over a span of 50 the
    /// step is 2, so counter 10 reports start+20 and counter 20 reports start+40. With no
    /// extensions the step stays the full span, and only start and end are reported.
    /// </summary>
    private void Populate_Extensions(AppxManifest appxmanifest, Ingredients ingredients, BackgroundWorker bgw, double start, double end)
      {
      int counter = 0;
      double extensionsStep = end - start;
      if (appxmanifest.MemoryManifest.Extensions.ExtensionList.Count > 0)
        extensionsStep = (end - start) / appxmanifest.MemoryManifest.Extensions.ExtensionList.Count;

      if (bgw != null)
        bgw.ReportProgress((int)start);

      foreach (CT_Extension extension in appxmanifest.MemoryManifest.Extensions.ExtensionList)
        {
        // Per-extension try: a failure in one extension is logged and the loop moves on to the
        // next. The counter below still advances because it sits outside the try.
        try
          {
          IAPP_Shortcut cItem;
          IAPP_FTA FtaItem;
          CT_SoftwareClients softwareClients;

          CT_ApplicationCapabilities ApplicationCapability;

          CT_AppPath AppPathEntry;
          CT_Fonts FontsEntry;
          CT_EnvironmentVariables EnvironmentVariablesEntry;
          CT_SxSAssembly SxSAssembly;


          switch (extension.Category)
            {
            #region AppVShortcut
            case ST_ExtensionCategory.AppVShortcut:
              // The shortcut is linked in both directions when its ApplicationId matches a known
              // ID. A shortcut with an unmatched ID is still added, just unlinked.
              cItem = _Shortcuts.Add(extension.Item as CT_Shortcut);
              if (cItem.CTShortcut.ApplicationId != null)
                {
                IAPP_AppId _appId = _AppIds.FindIAppIdById(cItem.CTShortcut.ApplicationId);
                if (_appId != null)
                  {
                  cItem.AddReference2AppId(_appId);
                  _appId.AddReference2Shortcut(cItem);
                  }
                }
              // Every shortcut also becomes a foreground app, with the ingredient list passed
              // along.
              _ForegroundApps.Add(cItem, ingredients);
              break;
            #endregion

            #region AppVFileTypeAssociation
            case ST_ExtensionCategory.AppVFileTypeAssociation:
              FtaItem = _FTAs.Add(extension.Item as CT_FileTypeAssociation);
              // Links the association to each application ID named by its ShellNew command, its
              // Open With list or its shell verbs.
              Test4AppIdReferencesAndAdd(FtaItem);
              _ForegroundApps.Add(extension.Item as CT_FileTypeAssociation);
              break;
            #endregion

            #region AppVCOM
            case ST_ExtensionCategory.AppVCOM:
              _COMs.Add(extension.Item as CT_Com);
              break;
            #endregion

            #region AppVURLProtocol
            case ST_ExtensionCategory.AppVURLProtocol:
              _URLs.Add(extension.Item as CT_UrlProtocol);
              _ForegroundApps.Add(extension.Item as CT_UrlProtocol);
              break;
            #endregion

            #region AppVSoftwareClient
            case ST_ExtensionCategory.AppVSoftwareClient:
              // A software-clients element can carry several client kinds at once; each non-null
              // one is wrapped and added to its own list.
              softwareClients = extension.Item as CT_SoftwareClients;
              if (softwareClients.EMail != null)
                _SoftwareClients.AddEmail(new IAPP_SoftwareClient_Email(softwareClients.EMail));
              if (softwareClients.Browser != null)
                _SoftwareClients.AddBrowser(new IAPP_SoftwareClient_Browser(softwareClients.Browser));
              if (softwareClients.MediaPlayer != null)
                _SoftwareClients.AddMediaPlayer(new IAPP_SoftwareClient_MediaPlayer(softwareClients.MediaPlayer));
              if (softwareClients.InstantMessaging != null)
                _SoftwareClients.AddInstantMessaging(new IAPP_SoftwareClient_InstantMessaging(softwareClients.InstantMessaging));
              if (softwareClients.JavaVirtualMachine != null)
                _SoftwareClients.AddJavaVirtualMachine(new IAPP_SoftwareClient_JavaVirtualMachine(softwareClients.JavaVirtualMachine));
              break;
            #endregion

            #region AppVApplicationCapabilities
            case ST_ExtensionCategory.AppVApplicationCapabilities:
              ApplicationCapability = extension.Item as CT_ApplicationCapabilities;
              _ApplicationCapabilities.Add(ApplicationCapability);
              break;
            #endregion

            #region AppVAppPath
            case ST_ExtensionCategory.AppVAppPath:
              AppPathEntry = extension.Item as CT_AppPath;
              _AppPaths.Add(AppPathEntry);
              break;
            #endregion

            #region AppVFonts
            case ST_ExtensionCategory.AppVFonts:
              // A fonts extension holds many fonts, and each is added singly; a null cast result
              // adds nothing.
              FontsEntry = extension.Item as CT_Fonts;
              if (FontsEntry != null)
                foreach (CT_Font fontentry in FontsEntry.Font)
                  _Fonts.Add(fontentry);
              break;
            #endregion

            #region AppVEnvironmentVariables
            case ST_ExtensionCategory.AppVEnvironmentVariables:
              EnvironmentVariablesEntry = extension.Item as CT_EnvironmentVariables;
              // The Include and Delete lists are handled separately, and either may be absent.
              if (EnvironmentVariablesEntry != null)
                {
                if (EnvironmentVariablesEntry.Include != null)
                  foreach (CT_EnvVarIncludeVariable ev in EnvironmentVariablesEntry.Include)
                    _EnvironmentVariables.AddIncludeItems(ev);
                if (EnvironmentVariablesEntry.Delete != null)
                  foreach (CT_EnvVarDeleteVariable ev in EnvironmentVariablesEntry.Delete)
                    _EnvironmentVariables.AddDeleteItems(ev);
                }
              break;
            #endregion

            #region AppVSxSAssembly
            case ST_ExtensionCategory.AppVSxSAssembly:
              SxSAssembly = extension.Item as CT_SxSAssembly;
              if (SxSAssembly != null)
                _SxSAssemblies.AddAssembly(SxSAssembly);
              break;
            #endregion

            #region AppVService
            case ST_ExtensionCategory.AppVService:
              _VServices.Add(extension.Item as CT_Service);
              break;
            #endregion

            #region ShellExtension
            case ST_ExtensionCategory.AppVShellExtension:
              _ShellExtensions.AddShellExtension(extension.Item as CT_ShellExtension);
              break;
            #endregion

            #region BrowserPlugin
            case ST_ExtensionCategory.AppVBrowserPlugin:
              _BrowserPlugins.Add_BrowserPlugin(extension.Item as CT_BrowserPlugin);
              break;
            #endregion

            #region AppVActiveX
            case ST_ExtensionCategory.AppVActiveX:
              _ActiveXs.AddActiveXToList(extension.Item as CT_ActiveX);
              break;
            #endregion

            // Categories not listed here are ignored.
            default:
              break;
            }
          }
        catch (Exception ex)
          {
          // Only the message is logged. Anything added for this extension before the exception
          // stays in its collection.
          RepackageAppv.DumpToEventlog(1, "IAPP populate Extensions exception: " + ex.Message, 1);
          }
        // Pre-increment makes counter the number of extensions handled so far, so progress is
        // reported after the 10th, the 20th and so on.
        if ((++counter)%10==0 && bgw != null)
          bgw.ReportProgress((int)(start + extensionsStep * counter));
        }

      if (bgw != null)
        bgw.ReportProgress((int)end);
      }

    /// <summary>
    /// Loads the manifest's terminate-child-process list, then makes sure every application ID
    /// appears in it, appending any missing ones to the manifest itself. Entries from the manifest
    /// are wrapped with true and generated ones with false, and generated paths get UI editing
    /// turned off.
    /// </summary>
    private void Populate_TerminateChildProcesses(AppxManifest appxmanifest, BackgroundWorker bgw, double start, double end)
      {
      if (bgw != null)
        bgw.ReportProgress((int)start);

      try
        {
        if (appxmanifest.MemoryManifest.TerminateChildProcesses != null && appxmanifest.MemoryManifest.TerminateChildProcesses.Application != null)
          {
          foreach (CT_ApplicationPath path in appxmanifest.MemoryManifest.TerminateChildProcesses.Application)
            {
            IAPP_TerminateChildProcess newEntry = new IAPP_TerminateChildProcess(path, true);
            _TerminateChildProcesses.Add(newEntry);
            }
          }
        else
          {
          // Creates the container when it is absent so the append step below can assign its
          // Application array. An existing container with a null array is left alone; the append
          // step treats it as length 0.
          if (appxmanifest.MemoryManifest.TerminateChildProcesses == null)
            appxmanifest.MemoryManifest.TerminateChildProcesses = new TerminateChildProcesses();
          }

        // Matching is exact string equality between a path and the application Id. A match
        // anywhere in the array means nothing is added for that ID.
        foreach (IAPP_AppId appid in _AppIds.Items)
          {
          bool exists = false;
          if (appxmanifest.MemoryManifest.TerminateChildProcesses.Application != null)
            {
            foreach (CT_ApplicationPath xtcp in appxmanifest.MemoryManifest.TerminateChildProcesses.Application)
              {
              if (xtcp.Path.Equals(appid.CTAppId.Id))
                {
                exists = true;
                break;
                }
              }
            }
          if (!exists)
            {
            CT_ApplicationPath addthis = new CT_ApplicationPath();
            addthis.Path = appid.CTAppId.Id;
            addthis.UIEditing_IsEnabled = false;

            int length = 0;
            if (appxmanifest.MemoryManifest.TerminateChildProcesses.Application != null)
              length = appxmanifest.MemoryManifest.TerminateChildProcesses.Application.Length;
            // Arrays cannot grow, so the existing paths are copied into an array one slot longer
            // with the new path last. Example: two existing paths give a new array of three, with
            // the copies at 0 and 1 and the new entry at 2. The new array replaces the manifest's,
            // so later IDs in this loop see it.
            CT_ApplicationPath[] newEntry = new CT_ApplicationPath[length + 1];
            for (int count = 0; count < length; count++)
              newEntry[count] = appxmanifest.MemoryManifest.TerminateChildProcesses.Application[count];
            newEntry[length] = addthis;
            appxmanifest.MemoryManifest.TerminateChildProcesses.Application = newEntry;

            IAPP_TerminateChildProcess newIAppEntry = new IAPP_TerminateChildProcess(addthis, false);
            _TerminateChildProcesses.Add(newIAppEntry);
            }
          }
        }
      catch (Exception ex)
        {
        // Any failure ends the whole stage. Entries appended before it stay in both the manifest
        // and the collection.
        RepackageAppv.DumpToEventlog(1, "IAPP populate TerminateChildProcesses exception: " + ex.Message, 1);
        }
      if (bgw != null)
        bgw.ReportProgress((int)end);
      }

    /// <summary>
    /// Turns every ingredient whose package name ends in .exe, in any letter case, into an
    /// executable-file entry. If an application ID maps to the same package name, the file is
    /// linked to it and matching foreground apps take its uncompressed size; otherwise the
    /// ingredient itself becomes a foreground app. Other ingredients only count toward progress,
    /// which is reported every tenth ingredient as in extension parsing.
    /// </summary>
    private void Populate_FGApps_FromIngredients(Ingredients ingredients, BackgroundWorker bgw, double start, double end)
      {
      int counter = 0;
      double step = end - start;
      if (ingredients.IngredientList.Count > 0)
        step = (end - start) / ingredients.IngredientList.Count;

      if (bgw != null)
        bgw.ReportProgress((int)start);

      foreach (Ingredient Ing in ingredients.IngredientList)
        {
        if (Ing.PackageName.ToUpper().EndsWith(".EXE"))
          {

          IAPP_ExecutableFile newEntry = _ExecutableFiles.Add(Ing);

          IAPP_AppId iAppId = _AppIds.FindIAppIdByIngredient(Ing);
          if (iAppId != null)
            {
            newEntry.AddReference2AppId(iAppId);
  #region Account for references to fgapps
            foreach (ForegroundApp fga in _ForegroundApps.ReferencedInternals.Items) // loop searches for occurances of this exefile in the forground apps object to correct the uncompressed file size
              {
              // Both sides are compared as ingredient package names, with the foreground app's
              // full name converted from its manifest form first.
              if (Ing.PackageName.Equals(StaticClass.VFSManifestToIngredientPackageName(fga.FullName)))
                fga.UncompressedFileSize = Ing.UncompressedSize;
              }
  #endregion
            }
          else
            _ForegroundApps.Add(Ing);
          }

        if ((++counter)%10==0 && bgw != null)
          bgw.ReportProgress((int)(start + step * counter));
        }
      if (bgw != null)
        bgw.ReportProgress((int)end);
      }

    /// <summary>
    /// Adds services found under the virtual registry's Services key that the manifest did not
    /// declare. A subkey qualifies only when it has more than one value and an ImagePath value that
    /// passes the driver filter. Names are compared exactly against the services already collected,
    /// so a manifest service wins over the registry copy. Nothing is added when the Services key is
    /// missing.
    /// </summary>
    private void Populate_Services_FromReg(VRegClass virtualRegistry, BackgroundWorker bgw, double start, double end)
      {
      if (bgw != null)
        bgw.ReportProgress((int)start);

      VRegKey ControlSetKey = virtualRegistry.FindKey(@"REGISTRY\MACHINE\System\CurrentControlSet\Services");
      if (ControlSetKey != null)
        foreach (VRegKey svcK in ControlSetKey.SubKeys)
          {
          if (svcK.SubItems.Count > 1) //force this to be greater then 1.
            {
            VRegItem BootImagePath = svcK.FindSubItem("ImagePath");
            if (BootImagePath != null && !StaticClass.Reg_DataArrayToString(BootImagePath.Data).EndsWith(".sys")) //filters out driver services
              {
              bool isNew = true;
              foreach (VService VService in _VServices.Items)
                {
                if (VService.CtItem.Name.Equals(svcK.KeyName))
                  {
                  isNew = false;
                  break;
                  }
                }
              if (isNew)
                {
                VService service = ReadVRegService(svcK);
                _VServices.Add(service);
                }
              }

            }
          }
      if (bgw != null)
        bgw.ReportProgress((int)end);
      }

    /// <summary>
    /// Builds a service description from one Services subkey. Each value is read only when present,
    /// and the matching field stays unset otherwise. Multi-string values are split on newline into
    /// one dependency per line, and UI editing is turned off for the result. On an exception the
    /// message is logged and the service is returned as far as it was filled, or null if creating
    /// the empty service itself failed.
    /// </summary>
    public VService ReadVRegService(VRegKey svcK)
      {
      VService service = null;
      try
        {
        service = new VService(new CT_Service());
        service.CtItem.UIEditing_IsEnabled = false;
        service.CtItem.Name = svcK.KeyName;
        VRegItem DispName = svcK.FindSubItem("DisplayName");
        if (DispName != null)
          service.CtItem.DisplayName = StaticClass.Reg_DataArrayToString(DispName.Data);

        VRegItem DependantGroups = svcK.FindSubItem("DependOnGroup");
        if (DependantGroups != null)
          {
          string depg = StaticClass.Reg_DataArrayToMultiString(DependantGroups.Data);
          if (depg != null)
            {
            string[] depgs = depg.Split('\n');
            service.CtItem.DependentGroups = new CT_ServiceDependentGroup[depgs.Length];
            int count = 0;
            foreach (string dep in depgs)
              {
              CT_ServiceDependentGroup cdep = new CT_ServiceDependentGroup();
              cdep.Name = dep;
              service.CtItem.DependentGroups[count++] = cdep;
              }
            }
          }

        VRegItem DependantServices = svcK.FindSubItem("DependOnService");
        if (DependantServices != null)
          {
          string deps = StaticClass.Reg_DataArrayToMultiString(DependantServices.Data);
          if (deps != null)
            {
            string[] depss = deps.Split('\n');
            service.CtItem.DependentServices = new CT_ServiceDependentService[depss.Length];
            int count = 0;
            foreach (string dep in depss)
              {
              CT_ServiceDependentService cdep = new CT_ServiceDependentService();
              cdep.Name = dep;
              service.CtItem.DependentServices[count++] = cdep;
              }
            }
          }


        VRegItem Description = svcK.FindSubItem("Description");
        if (Description != null)
          service.CtItem.Description = StaticClass.Reg_DataArrayToString(Description.Data);

        VRegItem Group = svcK.FindSubItem("Group");
        if (Group != null)
          service.CtItem.Group = StaticClass.Reg_DataArrayToString(Group.Data);

        VRegItem ImagePath = svcK.FindSubItem("ImagePath");
        if (ImagePath != null)
          service.CtItem.ImagePath = StaticClass.Reg_DataArrayToString(ImagePath.Data);

        VRegItem ObjectName = svcK.FindSubItem("ObjectName");
        if (ObjectName != null)
          service.CtItem.ObjectName = StaticClass.Reg_DataArrayToString(ObjectName.Data);

        // The security descriptor is read from a Security value inside a Security subkey, not from
        // the service key itself.
        VRegKey Security = svcK.FindSubkey("Security");
        if (Security != null)
          {
          VRegItem SecuIt = Security.FindSubItem("Security");
          if (SecuIt != null)
            service.CtItem.Security = StaticClass.Reg_DataArrayToString(SecuIt.Data);
          }

        VRegItem Start = svcK.FindSubItem("Start");
        if (Start != null)
          {
          // The switch assigns a value in every case, unknown ones included. Values 0 to 4 map to
          // Boot, System, Automatic, Manual and Disabled, and 5 maps to DelayedStart. Anything
          // else, such as 7, becomes Disabled.
          service.CtItem.StartType = ST_ServiceStartType.Boot;
          switch ((int)StaticClass.Reg_DataArrayToDword(Start.Data))
            {
            case 0:
              service.CtItem.StartType = ST_ServiceStartType.Boot;
              break;
            case 1:
              service.CtItem.StartType = ST_ServiceStartType.System;
              break;
            case 2:
              service.CtItem.StartType = ST_ServiceStartType.Automatic;
              break;
            case 3:
              service.CtItem.StartType = ST_ServiceStartType.Manual;
              break;
            case 4:
              service.CtItem.StartType = ST_ServiceStartType.Disabled;
              break;
            case 5:
              service.CtItem.StartType = ST_ServiceStartType.DelayedStart;
              break;
            default:
              service.CtItem.StartType = ST_ServiceStartType.Disabled;
              break;
            }
          }

        VRegItem Type = svcK.FindSubItem("Type");
        if (Type != null)
          {
          // Type is stored as the raw DWORD rather than mapped to an enum.
          service.CtItem.ServiceType = StaticClass.Reg_DataArrayToDword(Type.Data);
          }

        }
      catch (Exception ex)
        {
        RepackageAppv.DumpToEventlog(1, "IAPP read vreg exception: " + ex.Message, 1);
        }
      return service;
      }

    /// <summary>
    /// Links a file type association in both directions with application IDs found by three routes.
    /// The ShellNew command is looked up as an Id; each Open With entry is matched as a file name
    /// at the end of an ID's Target; and each shell verb's ApplicationId is looked up as an Id.
    /// Each route checks its own nulls, and the ID side drops duplicates by extension name. An
    /// exception is logged and skips the remaining routes.
    /// </summary>
    private void Test4AppIdReferencesAndAdd(IAPP_FTA IaItem)
      {
      try
        {
        if (IaItem.CtItem.FileExtension != null && IaItem.CtItem.FileExtension.ProgIdShellNew != null && IaItem.CtItem.FileExtension.ProgIdShellNew.Command != null)
          {
          IAPP_AppId iAppId = _AppIds.FindIAppIdById(IaItem.CtItem.FileExtension.ProgIdShellNew.Command);
          if (iAppId != null)
            {
            IaItem.AddReference2AppId(iAppId);
            iAppId.AddReference2Fta(IaItem);
            }
          }
        if (IaItem.CtItem.FileExtension != null && IaItem.CtItem.FileExtension.OpenWithList != null)
          {
          foreach (string oneOfThem in IaItem.CtItem.FileExtension.OpenWithList)
            {
            // The first ID in sorted order whose Target ends with the entry is the one returned.
            IAPP_AppId iAppId2 = _AppIds.FindIAppIdByJustFileName(oneOfThem);
            if (iAppId2 != null)
              {
              IaItem.AddReference2AppId(iAppId2);
              iAppId2.AddReference2Fta(IaItem);
              }
            }
          }
        if (IaItem.CtItem.ProgId != null && IaItem.CtItem.ProgId.ShellCommands != null && IaItem.CtItem.ProgId.ShellCommands.ShellCommand != null)
          {
          foreach (CT_ShellCommand apg in IaItem.CtItem.ProgId.ShellCommands.ShellCommand)
            {
            if (apg.ApplicationId != null)
              {
              IAPP_AppId iAppId2 = _AppIds.FindIAppIdById(apg.ApplicationId);
              if (iAppId2 != null)
                {
                IaItem.AddReference2AppId(iAppId2);
                iAppId2.AddReference2Fta(IaItem);
                }
              }
            }
          }
        }
      catch (Exception ex)
        {
        RepackageAppv.DumpToEventlog(1, "IAPP Test References exception: " + ex.Message, 1);
        }
      }

    /// <summary>
    /// Populate AssetIntels 
    /// </summary>
    /// <param name="appxmanifest"></param>
    /// <param name="bgw"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    private void Populate_AssetIntels_FromManifest(AppxManifest appxmanifest, BackgroundWorker bgw, double start, double end)
      {
      if (bgw != null)
        bgw.ReportProgress((int)start);

      // Flattens every group's property list into one collection. A missing group list is skipped,
      // and so is a group without properties.
      if (appxmanifest.MemoryManifest.AppV_AssetIntelligenceGroups != null)
        if(appxmanifest.MemoryManifest.AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList != null)
        foreach (AssetIntelligence assetIntelligence in appxmanifest.MemoryManifest.AppV_AssetIntelligenceGroups.AssetIntelligenceGroupList)
          if (assetIntelligence.AssetIntelligenceProperties != null) 
            foreach (CT_AssetIntelligencePropertiesType assetProperties in assetIntelligence.AssetIntelligenceProperties)
              _AssetIntels.Add(assetProperties);
      
      if (bgw != null)
        bgw.ReportProgress((int)end);
      }
    }
  /// <summary>
  /// Wraps one manifest application and records which shortcuts and file type associations point at
  /// it.
  /// </summary>
  public class IAPP_AppId
    {
    public CT_Application CTAppId { get; set; }

    private List<IAPP_Shortcut> _References2Shortcuts = new List<IAPP_Shortcut>();

    public List<IAPP_Shortcut> References2Shortcuts
      {
      get
        {
        return _References2Shortcuts;
        }
      }

    private List<IAPP_FTA> _References2FTAs = new List<IAPP_FTA>();
    public List<IAPP_FTA> References2FTAs
      {
      get
        {
        return _References2FTAs;
        }
      }

    /// <summary>
    /// Returns the application Id, or null when no application is attached.
    /// </summary>
    public string DisplayName
      {
      get
        {
        string ans = null;
        if (CTAppId != null)
          return CTAppId.Id;
        return ans;
        }
      }

    /// <summary>
    /// Initial ctor
    /// </summary>
    /// <param name="ctAppId"></param>
    public IAPP_AppId(CT_Application ctAppId)
      {
      CTAppId = ctAppId;
      }

    /// <summary>
    /// Becomes true with the first accepted reference and is never reset, even though the reference
    /// lists are exposed and can be emptied.
    /// </summary>
    private bool _IsReferenced = false;
    public bool IsRefeerenced
      {
      get
        {
        return _IsReferenced;
        }
      }
    /// <summary>
    /// Ignores a shortcut whose File equals one already referenced, so each shortcut target is
    /// recorded once.
    /// </summary>
    public void AddReference2Shortcut(IAPP_Shortcut entry)
      {
      foreach (IAPP_Shortcut s in _References2Shortcuts)
        if (entry.CTShortcut.File.Equals(s.CTShortcut.File))
          return;
      _References2Shortcuts.Add(entry);
      _IsReferenced = true;
      }
    /// <summary>
    /// Only associations that have a FileExtension are recorded, and a second one with the same
    /// extension name is ignored. Existing entries with no name never count as duplicates.
    /// </summary>
    public void AddReference2Fta(IAPP_FTA entry)
      {
      if (entry.CtItem.FileExtension != null)
        {
        foreach (IAPP_FTA s in _References2FTAs)
          if (s.CtItem.FileExtension != null && s.CtItem.FileExtension.Name != null)
            if (entry.CtItem.FileExtension.Name.Equals(s.CtItem.FileExtension.Name))
              return;
        _References2FTAs.Add(entry);
        _IsReferenced = true;
        }
      }
    }
  /// <summary>
  /// Keeps application IDs sorted by Id and unique. All lookups scan the list in order and return
  /// the first match, or null.
  /// </summary>
  public class IAPP_AppIds
    {
    List<IAPP_AppId> _Items = new List<IAPP_AppId>();
    public List<IAPP_AppId> Items
      {
      get
        {
        return _Items;
        }
      }

    public void Clear()
      {
      _Items.Clear();
      }

    /// <summary>
    /// creates and inserts an IAPP_AppId object based on the App Id passed as an argument
    /// </summary>
    /// <param name="addApp"></param>
    public void Add(CT_Application addApp)
      {
      // A negative insertion point means the Id already exists, so the new item is dropped.
      IAPP_AppId theNewItem = new IAPP_AppId(addApp);
      int insertionPoint = InsertionPoint(theNewItem);
      if (insertionPoint >= 0)
        _Items.Insert(insertionPoint, theNewItem);
      }
    public IAPP_AppId FindIAppIdById(string id)
      {
      foreach (IAPP_AppId iappid in _Items)
        if (id.Equals(iappid.CTAppId.Id))
          return iappid;

      return null;
      }
    public CT_Application FindAppIdById(string id)
      {
      IAPP_AppId cItrm = FindIAppIdById(id);
      if (cItrm != null)
        return cItrm.CTAppId;
      return null;
      }
    /// <summary>
    /// Compares the ingredient's package name exactly with each Id after conversion from its VFS
    /// manifest form.
    /// </summary>
    public IAPP_AppId FindIAppIdByIngredient(Ingredient ing)
      {
      string cmp = ing.PackageName;
      foreach (IAPP_AppId iappid in _Items)
        if (cmp.Equals(StaticClass.VFSManifestToIngredientPackageName(iappid.CTAppId.Id)))
          return iappid;
      return null;
      }
    /// <summary>
    /// This is a suffix match on Target: a short name can match several IDs, and only the first in
    /// sorted order is returned.
    /// </summary>
    public IAPP_AppId FindIAppIdByJustFileName(string FileName)
      {
      foreach (IAPP_AppId iappid in _Items)
        if (iappid.CTAppId.Target.EndsWith(FileName))
          return iappid;
      return null;
      }

    /// <summary>
    /// Insertion point helper for adding to this collection in alphabetic order
    /// </summary>
    /// <param name="iAppIdp"></param>
    /// <returns></returns>
    private int InsertionPoint(IAPP_AppId iAppIdp)
      {
      // Walks the sorted list to the first Id that sorts after the new one and returns that index.
      // It returns -1 for an equal Id, and Count when the new Id sorts last. Example: with Ids a
      // and c, a new b compares a before b, then c after b, so it returns 1; adding c again
      // returns -1. string.CompareTo uses the current culture's ordering.
      int count = 0;
      for (int needle = 0; needle < _Items.Count; needle++)
        {
        int result = _Items[needle].CTAppId.Id.CompareTo(iAppIdp.CTAppId.Id);
        if (result > 0)
          return count;
        else
          if (result == 0)
          return -1;
        count++;
        }
      return count;
      }
    }
  /// <summary>
  /// List of capability wrappers. One Add wraps a manifest element and returns the wrapper; the
  /// other stores an existing wrapper as it is.
  /// </summary>
  public class IAPP_ApplicationCapabilities
    {
    private List<IAPP_ApplicationCapability> _Items = new List<IAPP_ApplicationCapability>();
    public List<IAPP_ApplicationCapability> Items
      {
      get
        {
        return _Items;
        }
      }

    public void Clear()
      {
      _Items.Clear();
      }

    public IAPP_ApplicationCapability Add(CT_ApplicationCapabilities ctitem)
      {
      IAPP_ApplicationCapability Item = new IAPP_ApplicationCapability(ctitem);
      _Items.Add(Item);
      return Item;
      }
    public void Add(IAPP_ApplicationCapability IAppItem)
      {
      _Items.Add(IAppItem);
      }
    }
  public class IAPP_ApplicationCapability
    {
    private CT_ApplicationCapabilities _CtItem;
    public CT_ApplicationCapabilities CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_ApplicationCapability(CT_ApplicationCapabilities ctItem)
      {
      _CtItem = ctItem;
      }

    /// <summary>
    /// The getter returns null when no Reference element exists. The setter creates the element on
    /// demand, so assigning either Name or Path, even null, adds it to the manifest item.
    /// </summary>
    public string ReferenceName
      {
      get
        {
        if (_CtItem.Reference != null)
          return _CtItem.Reference.Name;
        return null;
        }
      set
        {
        if (_CtItem.Reference == null)
          _CtItem.Reference = new CT_ApplicationCapabilitiesReference();
        _CtItem.Reference.Name = value;
        }
      }

    public string ReferencePath
      {
      get
        {
        if (_CtItem.Reference != null)
          return _CtItem.Reference.Path;
        return null;
        }
      set
        {
        if (_CtItem.Reference == null)
          _CtItem.Reference = new CT_ApplicationCapabilitiesReference();
        _CtItem.Reference.Path = value;
        }
      }

    /// <summary>
    /// Visible only when a capability group exists and its regular capabilities are set; the value
    /// can bind directly to a WPF Visibility property.
    /// </summary>
    public System.Windows.Visibility IsNormalCapabilitiesPresent
      {
      get
        {
        if (_CtItem.CapabilityGroup != null)
          if (_CtItem.CapabilityGroup.Capabilities != null)
            return System.Windows.Visibility.Visible;
        return System.Windows.Visibility.Collapsed;
        }
      }

    /// <summary>
    /// Same test as above, but for the 64-bit-on-32-bit capabilities list.
    /// </summary>
    public System.Windows.Visibility IsWow64CapabilitiesPresent
      {
      get
        {
        if (_CtItem.CapabilityGroup != null)
          if (_CtItem.CapabilityGroup.CapabilitiesWow64 != null)
            return System.Windows.Visibility.Visible;
        return System.Windows.Visibility.Collapsed;
        }
      }
    }
  /// <summary>
  /// Wraps one manifest ActiveX entry.
  /// </summary>
  public class IAPP_ActiveX
    {
    private CT_ActiveX _CtItem;

    public CT_ActiveX CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_ActiveX(CT_ActiveX ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_ActiveXs
    {
    private List<IAPP_ActiveX> _Items = new List<IAPP_ActiveX>();
    public List<IAPP_ActiveX> Items
      {
      get
        {
        return _Items;
        }
      }

    /// <summary>
    /// Makes the caller's list the backing list instead of copying it. Later changes through either
    /// reference therefore affect the same list, and Clear empties the caller's list too.
    /// </summary>
    public void SetActiveXsList(List<IAPP_ActiveX> iaitems)
      {
      _Items = iaitems;
      }

    public void AddActiveXToList(CT_ActiveX ctitem)
      {
      _Items.Add(new IAPP_ActiveX(ctitem));
      }

    public void Clear()
      {
      _Items.Clear();
      }
    }
  }
