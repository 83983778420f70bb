/*
 * Wraps the manifest's CT_ objects for shortcuts, file type associations, URL protocols, COM,
 * software clients, app paths, fonts, environment variables, side-by-side assemblies, shell
 * extensions, browser plugins, asset intelligence and child-process termination, and pairs each
 * wrapper with a container class that holds a list of them. Most containers build a wrapper around
 * a given CT_ item, append it and return it, so the caller can go on to link it to AppIds; a few
 * take wrappers already built. Wrappers hold the CT_ object itself rather than copying its values,
 * so every setter writes through to the manifest object. Clear only empties lists and leaves the
 * CT_ objects untouched.
 */
using System;
using System.Collections.Generic;
using AppVManifestClasses;

namespace RepackageAppV.IAPP
  {
  /// <summary>
  /// Shortcut wrapper that also records which AppIds lead to it; IAPP_ForegroundApps.Add reads
  /// CTShortcut.Target to file the shortcut's target as an internal or external application.
  /// </summary>
  public class IAPP_Shortcut
    {
    /// <summary>
    /// Settable, so a new CT_Shortcut can replace the wrapped one; every forwarding property below
    /// then reads and writes the new object, and a null value makes those properties throw
    /// NullReferenceException.
    /// </summary>
    public CT_Shortcut CTShortcut { get; set; }

    /// <summary>
    /// AppIds that refer to this shortcut, each at most once through AddReference2AppId; the list
    /// itself is exposed, so a caller adding to it directly skips that check.
    /// </summary>
    private List<IAPP_AppId> _References2AppIds = new List<IAPP_AppId>();
    public List<IAPP_AppId> References2AppIds
      {
      get
        {
        return _References2AppIds;
        }
      }

    /// <summary>
    /// Stores the object as given, without a null check.
    /// </summary>
    public IAPP_Shortcut(CT_Shortcut ctShortcut)
      {
      CTShortcut = ctShortcut;
      }

    /// <summary>
    /// Reads and writes the flag on CTShortcut itself, so a change is seen by every holder of the
    /// same CT_Shortcut.
    /// </summary>
    public bool UIEditing_IsEnabled
      {
      get
        {
        return CTShortcut.UIEditing_IsEnabled;
        }
      set
        {
        CTShortcut.UIEditing_IsEnabled = value;
        }
      }

    /// <summary>
    /// File, Target, Arguments and WorkingDirectory all pass straight through to CTShortcut with no
    /// trimming or validation, so null and empty values reach the manifest object as given.
    /// </summary>
    public string File
      {
      get
        {
        return CTShortcut.File;
        }
      set
        {
        CTShortcut.File = value;
        }
      }

    /// <summary>
    /// IAPP_ForegroundApps.Add skips a shortcut whose target is null or empty, and it keeps its own
    /// copy of the target string, so changing the target here after that call leaves the already
    /// filed entry under the old name.
    /// </summary>
    public string Target
      {
      get
        {
        return CTShortcut.Target;
        }
      set
        {
        CTShortcut.Target = value;
        }
      }

    public string Arguments
      {
      get
        {
        return CTShortcut.Arguments;
        }
      set
        {
        CTShortcut.Arguments = value;
        }
      }

    public string WorkingDirectory
      {
      get
        {
        return CTShortcut.WorkingDirectory;
        }
      set
        {
        CTShortcut.WorkingDirectory = value;
        }
      }

    /// <summary>
    /// Skips an AppId that List.Contains already finds, so calling it twice for the same pair
    /// leaves one entry.
    /// </summary>
    public void AddReference2AppId(IAPP_AppId entry)
      {
      if (!_References2AppIds.Contains(entry))
        _References2AppIds.Add(entry);
      }
    }
  /// <summary>
  /// Holds the shortcut wrappers in the order they were added.
  /// </summary>
  public class IAPP_Shortcuts
    {
    private List<IAPP_Shortcut> _Items = new List<IAPP_Shortcut>();
    public List<IAPP_Shortcut> Items
      {
      get
        {
        return _Items;
        }
      }

    /// <summary>
    /// Drops the wrappers from this list only; the CT_Shortcut objects remain, and so do references
    /// to these wrappers held in other lists such as an executable file's References2Shortcuts.
    /// </summary>
    public void Clear()
      {
      _Items.Clear();
      }

    /// <summary>
    /// Wraps the given CT_Shortcut and appends it with no duplicate check, so adding the same
    /// object twice gives two wrappers sharing it; the wrapper is returned so the caller can link
    /// AppIds to it.
    /// </summary>
    public IAPP_Shortcut Add(CT_Shortcut ctitem)
      {
      IAPP_Shortcut Item = new IAPP_Shortcut(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  /// <summary>
  /// File type association wrapper; IAPP_ForegroundApps.Add(CT_FileTypeAssociation) reads the shell
  /// commands from the CT_ object, not from this wrapper.
  /// </summary>
  public class IAPP_FTA
    {
    private CT_FileTypeAssociation _CtItem;
    public CT_FileTypeAssociation CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    /// <summary>
    /// AppIds linked to this association, kept free of repeats by AddReference2AppId.
    /// </summary>
    private List<IAPP_AppId> _References2AppIds = new List<IAPP_AppId>();
    public List<IAPP_AppId> References2AppIds
      {
      get
        {
        return _References2AppIds;
        }
      }

    public IAPP_FTA(CT_FileTypeAssociation ctitem)
      {
      _CtItem = ctitem;
      }

    /// <summary>
    /// Forwards to the wrapped CT_FileTypeAssociation, so the flag lives in the manifest object,
    /// not in this wrapper.
    /// </summary>
    public bool UIEditing_IsEnabled
      {
      get
        {
        return _CtItem.UIEditing_IsEnabled;
        }
      set
        {
        _CtItem.UIEditing_IsEnabled = value;
        }
      }

    public void AddReference2AppId(IAPP_AppId entry)
      {
      if (!_References2AppIds.Contains(entry))
        _References2AppIds.Add(entry);
      }
    }
  public class IAPP_FTAs
    {
    private List<IAPP_FTA> _Items = new List<IAPP_FTA>();
    public List<IAPP_FTA> Items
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
    /// Same pattern as IAPP_Shortcuts.Add: no duplicate check, and the new wrapper is returned.
    /// </summary>
    public IAPP_FTA Add(CT_FileTypeAssociation ctitem)
      {
      IAPP_FTA Item = new IAPP_FTA(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  /// <summary>
  /// URL protocol wrapper; unlike IAPP_FTA it keeps no AppId list, and the applications named by
  /// its shell commands are gathered by IAPP_ForegroundApps.Add(CT_UrlProtocol) from the CT_
  /// object.
  /// </summary>
  public class IAPP_URL
    {
    private CT_UrlProtocol _CtItem;
    public CT_UrlProtocol CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_URL(CT_UrlProtocol ctitem)
      {
      _CtItem = ctitem;
      }

    public bool UIEditing_IsEnabled
      {
      get
        {
        return _CtItem.UIEditing_IsEnabled;
        }
      set
        {
        _CtItem.UIEditing_IsEnabled = value;
        }
      }
    }
  public class IAPP_URLs
    {
    private List<IAPP_URL> _Items = new List<IAPP_URL>();
    public List<IAPP_URL> Items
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

    public IAPP_URL Add(CT_UrlProtocol ctitem)
      {
      IAPP_URL Item = new IAPP_URL(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  /// <summary>
  /// Holds a CT_Com and nothing else; this wrapper exposes no editing flag.
  /// </summary>
  public class IAPP_COM
    {
    private CT_Com _CtItem;
    public CT_Com CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_COM(CT_Com ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_COMs
    {
    private List<IAPP_COM> _Items = new List<IAPP_COM>();
    public List<IAPP_COM> Items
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

    public IAPP_COM Add(CT_Com ctitem)
      {
      IAPP_COM Item = new IAPP_COM(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  public class IAPP_SoftwareClient_Email
    {
    private CT_SoftwareClientsEMail _CtItem;
    public CT_SoftwareClientsEMail CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_SoftwareClient_Email(CT_SoftwareClientsEMail ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_SoftwareClient_Browser
    {
    private CT_SoftwareClientBrowser _CtItem;
    public CT_SoftwareClientBrowser CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_SoftwareClient_Browser(CT_SoftwareClientBrowser ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_SoftwareClient_MediaPlayer
    {
    private CT_SoftwareClient _CtItem;
    public CT_SoftwareClient CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_SoftwareClient_MediaPlayer(CT_SoftwareClient ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_SoftwareClient_InstantMessaging
    {
    private CT_SoftwareClient _CtItem;
    public CT_SoftwareClient CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_SoftwareClient_InstantMessaging(CT_SoftwareClient ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_SoftwareClient_JavaVirtualMachine
    {
    private CT_SoftwareClient _CtItem;
    public CT_SoftwareClient CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_SoftwareClient_JavaVirtualMachine(CT_SoftwareClient ctitem)
      {
      _CtItem = ctitem;
      }
    }
  /// <summary>
  /// Keeps one list per kind of software client. The media player, instant messaging and Java
  /// virtual machine wrappers all hold a plain CT_SoftwareClient, so the list an item sits in is
  /// what tells those three apart.
  /// </summary>
  public class IAPP_SoftwareClients
    {
    private List<IAPP_SoftwareClient_Email> _Items_Email = new List<IAPP_SoftwareClient_Email>();
    public List<IAPP_SoftwareClient_Email> Items_Email
      {
      get
        {
        return _Items_Email;
        }
      }

    private List<IAPP_SoftwareClient_Browser> _Items_Browser = new List<IAPP_SoftwareClient_Browser>();
    public List<IAPP_SoftwareClient_Browser> Items_Browser
      {
      get
        {
        return _Items_Browser;
        }
      }

    private List<IAPP_SoftwareClient_MediaPlayer> _Items_MediaPlayer = new List<IAPP_SoftwareClient_MediaPlayer>();
    public List<IAPP_SoftwareClient_MediaPlayer> Items_MediaPlayer
      {
      get
        {
        return _Items_MediaPlayer;
        }
      }

    private List<IAPP_SoftwareClient_InstantMessaging> _Items_InstantMessaging = new List<IAPP_SoftwareClient_InstantMessaging>();
    public List<IAPP_SoftwareClient_InstantMessaging> Items_InstantMessaging
      {
      get
        {
        return _Items_InstantMessaging;
        }
      }

    private List<IAPP_SoftwareClient_JavaVirtualMachine> _Items_JavaVirtualMachine = new List<IAPP_SoftwareClient_JavaVirtualMachine>();
    public List<IAPP_SoftwareClient_JavaVirtualMachine> Items_JavaVirtualMachine
      {
      get
        {
        return _Items_JavaVirtualMachine;
        }
      }

    /// <summary>
    /// Empties all five lists together; this class offers no way to clear one alone, though each
    /// exposed list can be cleared directly.
    /// </summary>
    public void Clear()
      {
      _Items_Email.Clear();
      _Items_Browser.Clear();
      _Items_MediaPlayer.Clear();
      _Items_InstantMessaging.Clear();
      _Items_JavaVirtualMachine.Clear();
      }

    /// <summary>
    /// Unlike most containers here, these methods take a wrapper the caller has already built and
    /// return nothing; they neither check for duplicates nor look at what the wrapper holds.
    /// </summary>
    public void AddEmail(IAPP_SoftwareClient_Email IAppItem)
      {
      _Items_Email.Add(IAppItem);
      }
    public void AddBrowser(IAPP_SoftwareClient_Browser IAppItem)
      {
      _Items_Browser.Add(IAppItem);
      }
    public void AddMediaPlayer(IAPP_SoftwareClient_MediaPlayer IAppItem)
      {
      _Items_MediaPlayer.Add(IAppItem);
      }
    public void AddInstantMessaging(IAPP_SoftwareClient_InstantMessaging IAppItem)
      {
      _Items_InstantMessaging.Add(IAppItem);
      }
    public void AddJavaVirtualMachine(IAPP_SoftwareClient_JavaVirtualMachine IAppItem)
      {
      _Items_JavaVirtualMachine.Add(IAppItem);
      }
    }

  public class IAPP_AppPath
    {
    private CT_AppPath _CtItem;
    public CT_AppPath CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_AppPath(CT_AppPath ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_AppPaths
    {
    private List<IAPP_AppPath> _Items = new List<IAPP_AppPath>();
    public List<IAPP_AppPath> Items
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

    public IAPP_AppPath Add(CT_AppPath ctitem)
      {
      IAPP_AppPath Item = new IAPP_AppPath(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  /// <summary>
  /// Font wrapper whose editing flag forwards to the CT_Font.
  /// </summary>
  public class IAPP_Font
    {
    private CT_Font _CtItem;
    public CT_Font CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_Font(CT_Font ctitem)
      {
      _CtItem = ctitem;
      }

    public bool UIEditing_IsEnabled
      {
      get
        {
        return _CtItem.UIEditing_IsEnabled;
        }
      set
        {
        _CtItem.UIEditing_IsEnabled = value;
        }
      }
    }
  public class IAPP_Fonts
    {
    private List<IAPP_Font> _Items = new List<IAPP_Font>();
    public List<IAPP_Font> Items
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

    public IAPP_Font Add(CT_Font ctitem)
      {
      IAPP_Font Item = new IAPP_Font(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  /// <summary>
  /// Wraps a variable the manifest includes; deletions have their own wrapper type and list in
  /// IAPP_EnvironmentVariables.
  /// </summary>
  public class IAPP_EnvironmentVariableIncludeItem
    {
    private CT_EnvVarIncludeVariable _CtItem;
    public CT_EnvVarIncludeVariable CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_EnvironmentVariableIncludeItem(CT_EnvVarIncludeVariable ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_EnvironmentVariableDeleteItem
    {
    private CT_EnvVarDeleteVariable _CtItem;
    public CT_EnvVarDeleteVariable CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_EnvironmentVariableDeleteItem(CT_EnvVarDeleteVariable ctitem)
      {
      _CtItem = ctitem;
      }
    }
  /// <summary>
  /// Keeps included and deleted variables in two separate lists; the same variable can appear in
  /// both, since neither add method looks at the other list.
  /// </summary>
  public class IAPP_EnvironmentVariables
    {
    private List<IAPP_EnvironmentVariableIncludeItem> _IncludeItems = new List<IAPP_EnvironmentVariableIncludeItem>();
    public List<IAPP_EnvironmentVariableIncludeItem> IncludeItems
      {
      get
        {
        return _IncludeItems;
        }
      }

    private List<IAPP_EnvironmentVariableDeleteItem> _DeleteItems = new List<IAPP_EnvironmentVariableDeleteItem>();
    public List<IAPP_EnvironmentVariableDeleteItem> DeleteItems
      {
      get
        {
        return _DeleteItems;
        }
      }

    public void Clear()
      {
      _IncludeItems.Clear();
      _DeleteItems.Clear();
      }

    /// <summary>
    /// Adds one wrapper per call and returns it, with no duplicate check.
    /// </summary>
    public IAPP_EnvironmentVariableIncludeItem AddIncludeItems(CT_EnvVarIncludeVariable ctitem)
      {
      IAPP_EnvironmentVariableIncludeItem Item = new IAPP_EnvironmentVariableIncludeItem(ctitem);
      _IncludeItems.Add(Item);
      return Item;
      }
    public IAPP_EnvironmentVariableDeleteItem AddDeleteItems(CT_EnvVarDeleteVariable ctitem)
      {
      IAPP_EnvironmentVariableDeleteItem Item = new IAPP_EnvironmentVariableDeleteItem(ctitem);
      _DeleteItems.Add(Item);
      return Item;
      }
    }

  public class IAPP_SxSAssembly
    {
    private CT_SxSAssembly _CtItem;
    public CT_SxSAssembly CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_SxSAssembly(CT_SxSAssembly ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_SxSAssemblies
    {
    private List<IAPP_SxSAssembly> _Items = new List<IAPP_SxSAssembly>();
    public List<IAPP_SxSAssembly> Items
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
    /// Appends without a duplicate check and returns the wrapper.
    /// </summary>
    public IAPP_SxSAssembly AddAssembly(CT_SxSAssembly ctitem)
      {
      IAPP_SxSAssembly Item = new IAPP_SxSAssembly(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  /// <summary>
  /// Shell extension wrapper whose editing flag forwards to the CT_ShellExtension.
  /// </summary>
  public class IAPP_ShellExtension
    {
    private CT_ShellExtension _CtItem;
    public CT_ShellExtension CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_ShellExtension(CT_ShellExtension ctitem)
      {
      _CtItem = ctitem;
      }

    public bool UIEditing_IsEnabled
      {
      get
        {
        return _CtItem.UIEditing_IsEnabled;
        }
      set
        {
        _CtItem.UIEditing_IsEnabled = value;
        }
      }
    }
  public class IAPP_ShellExtensions
    {
    private List<IAPP_ShellExtension> _Items = new List<IAPP_ShellExtension>();
    public List<IAPP_ShellExtension> Items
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

    public IAPP_ShellExtension AddShellExtension(CT_ShellExtension ctitem)
      {
      IAPP_ShellExtension Item = new IAPP_ShellExtension(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  public class IAPP_BrowserPlugin
    {
    private CT_BrowserPlugin _CtItem;
    public CT_BrowserPlugin CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_BrowserPlugin(CT_BrowserPlugin ctitem)
      {
      _CtItem = ctitem;
      }
    }
  /// <summary>
  /// All browser plugins share one wrapper type; Add_BrowserPlugin splits them into five lists by
  /// the Subcategory of their CT_BrowserPlugin.
  /// </summary>
  public class IAPP_BrowserPlugins
    {
    private List<IAPP_BrowserPlugin> _Items_BrowserContextMenu = new List<IAPP_BrowserPlugin>();
    public List<IAPP_BrowserPlugin> Items_BrowserContextMenu
      {
      get
        {
        return _Items_BrowserContextMenu;
        }
      }

    private List<IAPP_BrowserPlugin> _Items_BrowserExtension = new List<IAPP_BrowserPlugin>();
    public List<IAPP_BrowserPlugin> Items_BrowserExtension
      {
      get
        {
        return _Items_BrowserExtension;
        }
      }

    private List<IAPP_BrowserPlugin> _Items_BrowserHelper = new List<IAPP_BrowserPlugin>();
    public List<IAPP_BrowserPlugin> Items_BrowserHelper
      {
      get
        {
        return _Items_BrowserHelper;
        }
      }

    private List<IAPP_BrowserPlugin> _Items_ExplorerBar = new List<IAPP_BrowserPlugin>();
    public List<IAPP_BrowserPlugin> Items_ExplorerBar
      {
      get
        {
        return _Items_ExplorerBar;
        }
      }

    private List<IAPP_BrowserPlugin> _Items_ToolBand = new List<IAPP_BrowserPlugin>();
    public List<IAPP_BrowserPlugin> Items_ToolBand
      {
      get
        {
        return _Items_ToolBand;
        }
      }

    /// <summary>
    /// Empties all five subcategory lists; the CT_BrowserPlugin objects remain.
    /// </summary>
    public void Clear()
      {
      _Items_BrowserContextMenu.Clear();
      _Items_BrowserExtension.Clear();
      _Items_BrowserHelper.Clear();
      _Items_ExplorerBar.Clear();
      _Items_ToolBand.Clear();
      }

    /// <summary>
    /// creates an IAPP_BrowserPlugin and files it in the list of its subcategory
    /// </summary>
    /// <param name="ctitem"></param>
    public IAPP_BrowserPlugin Add_BrowserPlugin(CT_BrowserPlugin ctitem)
      {
      IAPP_BrowserPlugin Item = new IAPP_BrowserPlugin(ctitem);
      // The subcategory is read only at this point, so changing it on the CT_ object later does
      // not move the item to another list. A value matching none of the five cases leaves the item
      // in no list, though it is still created and returned.
      switch (ctitem.Subcategory)
        {
        case CT_BrowserPluginSubcategory.BrowserContextMenu:
          _Items_BrowserContextMenu.Add(Item);
          break;
        case CT_BrowserPluginSubcategory.BrowserExtension:
          _Items_BrowserExtension.Add(Item);
          break;
        case CT_BrowserPluginSubcategory.BrowserHelperObject:
          _Items_BrowserHelper.Add(Item);
          break;
        case CT_BrowserPluginSubcategory.ExplorerBar:
          _Items_ExplorerBar.Add(Item);
          break;
        case CT_BrowserPluginSubcategory.ToolBand:
          _Items_ToolBand.Add(Item);
          break;
        }
      return Item;
      }
    }

  /// <summary>
  /// Holds one set of asset intelligence properties from the manifest, with no further state.
  /// </summary>
  public class IAPP_AssetIntel
    {
    private CT_AssetIntelligencePropertiesType _CtItem;
    public CT_AssetIntelligencePropertiesType CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    public IAPP_AssetIntel(CT_AssetIntelligencePropertiesType ctitem)
      {
      _CtItem = ctitem;
      }
    }
  public class IAPP_AssetIntels
    {
    private List<IAPP_AssetIntel> _Items = new List<IAPP_AssetIntel>();
    public List<IAPP_AssetIntel> Items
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

    public IAPP_AssetIntel Add(CT_AssetIntelligencePropertiesType ctitem)
      {
      IAPP_AssetIntel Item = new IAPP_AssetIntel(ctitem);
      _Items.Add(Item);
      return Item;
      }
    }

  /// <summary>
  /// Pairs a CT_ApplicationPath with InManifest, which is set only by the constructor and has no
  /// setter.
  /// </summary>
  public class IAPP_TerminateChildProcess
    {
    private CT_ApplicationPath _CtItem;
    public CT_ApplicationPath CtItem
      {
      get
        {
        return _CtItem;
        }
      }

    private bool _InManifest;
    /// <summary>
    /// true when the entry was read from the manifest, false when it was added for an AppId
    /// </summary>
    public bool InManifest
      {
      get
        {
        return _InManifest;
        }
      }

    /// <summary>
    /// Both values are fixed here, so changing InManifest means building a new wrapper.
    /// </summary>
    public IAPP_TerminateChildProcess(CT_ApplicationPath ctitem, bool inManifest)
      {
      _CtItem = ctitem;
      _InManifest = inManifest;
      }

    /// <summary>
    /// Forwards to the CT_ApplicationPath, so the flag is kept on the manifest object whether
    /// InManifest is true or false.
    /// </summary>
    public bool UIEditing_IsEnabled
      {
      get
        {
        return _CtItem.UIEditing_IsEnabled;
        }
      set
        {
        _CtItem.UIEditing_IsEnabled = value;
        }
      }
    }
  /// <summary>
  /// Holds termination entries in the order added, both those read from the manifest and those
  /// added for an AppId.
  /// </summary>
  public class IAPP_TerminateChildProcesses
    {
    private List<IAPP_TerminateChildProcess> _Items = new List<IAPP_TerminateChildProcess>();
    public List<IAPP_TerminateChildProcess> Items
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
    /// Takes a prebuilt wrapper because the caller decides InManifest; nothing stops the same path
    /// from being added twice.
    /// </summary>
    public void Add(IAPP_TerminateChildProcess IAppItem)
      {
      _Items.Add(IAppItem);
      }
    }
  }
