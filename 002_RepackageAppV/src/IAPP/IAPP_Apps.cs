using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using AppVManifestClasses;

namespace RepackageAppV.IAPP
  {
  public class IAPP_ExecutableFile
    {
    private Ingredient _Ingredient;
    public Ingredient Ingredient
      {
      get
        {
        return _Ingredient;
        }
      }

    public string DisplayName
      {
      get
        {
        // This is the text after the last backslash, e.g. "Dir\Sub\app.exe" gives "app.exe". A
        // name without a backslash is returned whole, since LastIndexOf gives -1 and the start
        // becomes 0.
        return _Ingredient.PackageName.Substring(_Ingredient.PackageName.LastIndexOf('\\') + 1);
        }
      }

    private List<IAPP_AppId> _References2AppIds = new List<IAPP_AppId>();
    public List<IAPP_AppId> References2AppIds
      {
      get
        {
        return _References2AppIds;
        }
      }

    private List<IAPP_Shortcut> _References2Shortcuts = new List<IAPP_Shortcut>();
    public List<IAPP_Shortcut> References2Shortcuts
      {
      get
        {
        return _References2Shortcuts;
        }
      }

    public bool IsReferenced
      {
      get
        {
        // Only AppId links count. Shortcuts arrive here only through AppIds, so a file is never
        // referenced by shortcuts alone.
        return _References2AppIds.Count > 0;
        }
      }

    public IAPP_ExecutableFile(Ingredient ingredient)
      {
      _Ingredient = ingredient;
      }

    /// <summary>
    /// the file is the target of this AppId, so the shortcuts of the AppId lead to it as well
    /// </summary>
    /// <param name="entry"></param>
    public void AddReference2AppId(IAPP_AppId entry)
      {
      // An AppId already linked is skipped before its shortcuts are read. So the shortcuts are
      // copied once, at the first link, and shortcuts added to the AppId afterwards do not reach
      // this file.
      if (_References2AppIds.Contains(entry))
        return;
      _References2AppIds.Add(entry);
      // The file gathers the shortcuts of all its AppIds. A shortcut shared by two AppIds is kept
      // once, compared by reference.
      foreach (IAPP_Shortcut s in entry.References2Shortcuts)
        if (!_References2Shortcuts.Contains(s))
          _References2Shortcuts.Add(s);
      }
    }
  public class IAPP_ExecutableFiles
    {
    private List<IAPP_ExecutableFile> _Items = new List<IAPP_ExecutableFile>();
    public List<IAPP_ExecutableFile> Items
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

    public IAPP_ExecutableFile Add(Ingredient ingredient)
      {
      // There is no duplicate check, so the same ingredient added twice gives two items.
      IAPP_ExecutableFile Item = new IAPP_ExecutableFile(ingredient);
      _Items.Add(Item);
      return Item;
      }
    }

  public class ForegroundApp
    {
    private string _FullName;
    /// <summary>
    /// the application in manifest form ([{ProgramFilesX86}]\...), or the package name of an unreferenced file
    /// </summary>
    public string FullName
      {
      get
        {
        return _FullName;
        }
      }

    public string DisplayName
      {
      get
        {
        // Same rule as the executable file's name: "Dir\app.exe" gives "app.exe", and a name
        // without a backslash stays whole.
        return _FullName.Substring(_FullName.LastIndexOf('\\') + 1);
        }
      }

    /// <summary>
    /// size of the file in the package, -1 while it is not known
    /// </summary>
    public long UncompressedFileSize { get; set; }

    private bool _IsReferenced;
    public bool IsReferenced
      {
      get
        {
        return _IsReferenced;
        }
      }

    private List<IAPP_Shortcut> _References2Shortcuts = new List<IAPP_Shortcut>();
    public List<IAPP_Shortcut> References2Shortcuts
      {
      get
        {
        return _References2Shortcuts;
        }
      }

    public ForegroundApp(string fullName, bool isReferenced, long uncompressedFileSize)
      {
      _FullName = fullName;
      _IsReferenced = isReferenced;
      UncompressedFileSize = uncompressedFileSize;
      }

    public void AddReference2Shortcut(IAPP_Shortcut entry)
      {
      if (!_References2Shortcuts.Contains(entry))
        _References2Shortcuts.Add(entry);
      }
    }
  public class ForegroundAppList
    {
    private List<ForegroundApp> _Items = new List<ForegroundApp>();
    public List<ForegroundApp> Items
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

    public ForegroundApp FindByFullName(string fullName)
      {
      foreach (ForegroundApp fga in _Items)
        if (fga.FullName.Equals(fullName, StringComparison.OrdinalIgnoreCase))
          return fga;
      return null;
      }
    }
  /// <summary>
  /// The applications that run in the foreground: those that shortcuts, FTAs and URL protocols start, 
  /// inside the package (ReferencedInternals) or outside it (ReferencedExternals), 
  /// and the executable files of the package that no AppId names (UnReferenceds).
  /// </summary>
  public class IAPP_ForegroundApps
    {
    private ForegroundAppList _ReferencedInternals = new ForegroundAppList();
    public ForegroundAppList ReferencedInternals
      {
      get
        {
        return _ReferencedInternals;
        }
      }

    private ForegroundAppList _ReferencedExternals = new ForegroundAppList();
    public ForegroundAppList ReferencedExternals
      {
      get
        {
        return _ReferencedExternals;
        }
      }

    private ForegroundAppList _UnReferenceds = new ForegroundAppList();
    public ForegroundAppList UnReferenceds
      {
      get
        {
        return _UnReferenceds;
        }
      }

    public void Clear()
      {
      _ReferencedInternals.Clear();
      _ReferencedExternals.Clear();
      _UnReferenceds.Clear();
      }

    /// <summary>
    /// the shortcut's target: internal when the package holds the file, else external
    /// </summary>
    /// <param name="shortcut"></param>
    /// <param name="ingredients"></param>
    public void Add(IAPP_Shortcut shortcut, Ingredients ingredients)
      {
      string target = shortcut.CTShortcut.Target;
      // A shortcut without a target gets no entry and is linked to no app.
      if (target == null || target.Length == 0)
        return;
      // A target reached by several shortcuts gets one entry holding all of them. The lookup
      // ignores case and checks both lists, so a name sits in only one of them.
      ForegroundApp fga = FindReferenced(target);
      if (fga == null)
        {
        // The manifest path is turned into a package name to see whether the package holds the
        // file. Only then is its size known.
        Ingredient ing = ingredients.FindIngredientByPackageName(StaticClass.VFSManifestToIngredientPackageName(target));
        if (ing != null)
          {
          fga = new ForegroundApp(target, true, ing.UncompressedSize);
          _ReferencedInternals.Items.Add(fga);
          }
        else
          {
          fga = new ForegroundApp(target, true, -1);
          _ReferencedExternals.Items.Add(fga);
          }
        }
      fga.AddReference2Shortcut(shortcut);
      }

    /// <summary>
    /// the applications of the FTA's shell commands (ApplicationIds of the package)
    /// </summary>
    /// <param name="fta"></param>
    public void Add(CT_FileTypeAssociation fta)
      {
      if (fta != null && fta.ProgId != null && fta.ProgId.ShellCommands != null && fta.ProgId.ShellCommands.ShellCommand != null)
        foreach (CT_ShellCommand cmd in fta.ProgId.ShellCommands.ShellCommand)
          AddInternal(cmd.ApplicationId);
      }

    /// <summary>
    /// the applications of the URL protocol's shell commands (ApplicationIds of the package)
    /// </summary>
    /// <param name="url"></param>
    public void Add(CT_UrlProtocol url)
      {
      if (url != null && url.ApplicationURLProtocol != null && url.ApplicationURLProtocol.ShellCommands != null && url.ApplicationURLProtocol.ShellCommands.ShellCommand != null)
        foreach (CT_UrlProtocolShellCommand cmd in url.ApplicationURLProtocol.ShellCommands.ShellCommand)
          AddInternal(cmd.ApplicationId);
      }

    /// <summary>
    /// an executable file of the package that no AppId names
    /// </summary>
    /// <param name="ingredient"></param>
    public void Add(Ingredient ingredient)
      {
      // A file already listed as a referenced internal only gets its size here and is not listed
      // as unreferenced. So the shortcut, FTA and URL adds must come before the files; a file
      // added earlier lands in UnReferenceds while the internal entry keeps -1.
      foreach (ForegroundApp fga in _ReferencedInternals.Items)
        if (ingredient.PackageName.Equals(StaticClass.VFSManifestToIngredientPackageName(fga.FullName), StringComparison.OrdinalIgnoreCase))
          {
          fga.UncompressedFileSize = ingredient.UncompressedSize;
          return;
          }
      // The same package name, ignoring case, is listed once.
      if (_UnReferenceds.FindByFullName(ingredient.PackageName) == null)
        _UnReferenceds.Items.Add(new ForegroundApp(ingredient.PackageName, false, ingredient.UncompressedSize));
      }

    private void AddInternal(string applicationId)
      {
      // Blank or whitespace-only ids are skipped. The id is trimmed before lookup and before
      // storing, so " app.exe" and "app.exe" share one entry.
      if (applicationId == null || applicationId.Trim().Length == 0)
        return;
      if (FindReferenced(applicationId.Trim()) == null)
        _ReferencedInternals.Items.Add(new ForegroundApp(applicationId.Trim(), true, -1));
      }

    private ForegroundApp FindReferenced(string fullName)
      {
      ForegroundApp fga = _ReferencedInternals.FindByFullName(fullName);
      if (fga == null)
        fga = _ReferencedExternals.FindByFullName(fullName);
      return fga;
      }
    }

  public class VService
    {
    private CT_Service _CtItem;
    public CT_Service CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    private string _OriginalImagePath;
    /// <summary>
    /// the ImagePath the service had when it was made: null for a service found only in the virtual registry (not published by the manifest)
    /// </summary>
    public string OriginalImagePath
      {
      get
        {
        return _OriginalImagePath;
        }
      }

    public VService(CT_Service ctitem)
      {
      _CtItem = ctitem;
      // This is a snapshot: changing CtItem.ImagePath later does not change OriginalImagePath, so
      // the unvalidated state is fixed at construction.
      _OriginalImagePath = ctitem.ImagePath;
      }

    public string Name
      {
      get
        {
        return _CtItem.Name;
        }
      }

    public string DisplayName
      {
      get
        {
        return _CtItem.DisplayName;
        }
      }

    // images given by the viewer, in the order: unvalidated, automatic, manual, disabled (, overlay for the 12 size);
    // kept as object so that the class still loads where WPF's PresentationCore is missing (the library runs without the window)
    private object _Images12;
    private object _Images48;

    public void SetImages12(List<ImageSource> images)
      {
      _Images12 = images;
      }
    public void SetImages48(List<ImageSource> images)
      {
      _Images48 = images;
      }

    /// <summary>
    /// index of the image for the state of the service: unvalidated (not in the manifest), or by its start type
    /// </summary>
    private int ImageIndex
      {
      get
        {
        // The unvalidated state wins over the start type.
        if (_OriginalImagePath == null)
          return 0;
        // 2 for manual, 3 for disabled, 1 for every other start type, matching the order of the
        // image lists.
        switch (_CtItem.StartType)
          {
          case ST_ServiceStartType.Manual:
            return 2;
          case ST_ServiceStartType.Disabled:
            return 3;
          default:
            return 1;
          }
        }
      }

    public ImageSource Image2Use12
      {
      get
        {
        List<ImageSource> images = _Images12 as List<ImageSource>;
        // Null when no images were set or the list is too short for the index, e.g. a list of
        // three for a disabled service (index 3).
        if (images != null && images.Count > ImageIndex)
          return images[ImageIndex];
        return null;
        }
      }

    public ImageSource Image2Use48
      {
      get
        {
        List<ImageSource> images = _Images48 as List<ImageSource>;
        if (images != null && images.Count > ImageIndex)
          return images[ImageIndex];
        return null;
        }
      }

    /// <summary>
    /// the overlay (the fifth image of the 12 size) while the service is disabled for editing, else null
    /// </summary>
    public ImageSource ImageOverlay
      {
      get
        {
        List<ImageSource> images = _Images12 as List<ImageSource>;
        // This needs a fifth image; with four or fewer no overlay is given even while editing is
        // disabled.
        if (!_CtItem.UIEditing_IsEnabled && images != null && images.Count > 4)
          return images[4];
        return null;
        }
      }
    }
  public class IAPP_VServices
    {
    private List<VService> _Items = new List<VService>();
    public List<VService> Items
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
    /// There is no duplicate check, so the same CT_Service added twice gives two services.
    /// </summary>
    public VService Add(CT_Service ctitem)
      {
      VService Item = new VService(ctitem);
      _Items.Add(Item);
      return Item;
      }
    public void Add(VService IAppItem)
      {
      _Items.Add(IAppItem);
      }
    }

  public enum IAPP_ItemTypes
    {
    ContainerPackage,
    ContainerAppIds,
    ExecutableFile,
    GenericContainer,
    ContainerServices,
    ContainerInternals,
    ContainerExternals,
    ContainerUnreferenceds,
    ContainerServicesValidated,
    ContainerServicesUnValidated,
    AppId,
    Internal,
    External,
    Unreferenced,
    Service
    }
  /// <summary>
  /// What a tree view item of the applications viewer shows: its kind, its name, the IAPP object, and its depth
  /// </summary>
  public class IAPP_VisualItem
    {
    public IAPP_ItemTypes ItemType { get; }
    public string Name { get; }
    public object DataContext { get; }
    public TreeViewItem Tvi { get; }
    public TreeViewItem ParentTvi { get; }
    public int VisualDepth { get; }

    /// <summary>
    /// All members are set once here and only read afterwards.
    /// </summary>
    public IAPP_VisualItem(IAPP_ItemTypes itemType, string name, object dataContext, TreeViewItem tvi, TreeViewItem parentTvi, int visualDepth)
      {
      ItemType = itemType;
      Name = name;
      DataContext = dataContext;
      Tvi = tvi;
      ParentTvi = parentTvi;
      VisualDepth = visualDepth;
      }
    }
  }
