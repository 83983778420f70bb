namespace AppVManifestClasses
{
    // Simple types of the App-V manifest schema. The member names are the values
    // as written in AppxManifest.xml (read and written by name); ST_ExtensionCategory
    // members are the "AppV." categories with the dot removed.

    public enum ST_ExtensionCategory
    {
        AppVShortcut,
        AppVFileTypeAssociation,
        AppVURLProtocol,
        AppVCOM,
        AppVSoftwareClient,
        AppVApplicationCapabilities,
        AppVAppPath,
        AppVFonts,
        AppVObjects,
        AppVService,
        AppVEnvironmentVariables,
        AppVSxSAssembly,
        AppVShellExtension,
        AppVBrowserPlugin,
        AppVActiveX
    }

    public enum ST_ComIntegrationState
    {
        Off,
        Isolated,
        Integrated
    }

    // In the order of the registry Start values 0-5.
    public enum ST_ServiceStartType
    {
        Boot,
        System,
        Automatic,
        Manual,
        Disabled,
        DelayedStart
    }

    public enum ST_BoolOrEmpty
    {
        @true,
        @false,
        Item,       // ""
        Item0,      // "0"
        Item1       // "1"
    }

    public enum ST_StringEncoding
    {
        @default,
        base64
    }

    public enum ST_ApplicationOrigin
    {
        Application,
        User,
        FilesystemOnly      // found in the package files only, not in the manifest
    }

    public enum ST_ShellExtensionSubcategory
    {
        ColumnHandler,
        ContextMenuHandler,
        CopyHookHandler,
        DataObjectHandler,
        DragAndDropHandler,
        DropTargetHandler,
        IconHandler,
        IconOverlayHandler,
        ImageHandler,
        InfotipHandler,
        PropertyHandler,
        PropertySheetHandler,
        SearchHandler,
        ShellLinkAnsiHandler,
        ShellLinkHandler,
        StaticSearchHandler,
        StructuredStorageHandler,
        ThumbnailImageHandler,
        FILE
    }

    public enum ST_PackageArchitecture
    {
        x86,
        x64,
        x86x64combined
    }

    public enum CT_BrowserPluginSubcategory
    {
        BrowserContextMenu,
        BrowserExtension,
        BrowserHelperObject,
        ExplorerBar,
        ToolBand
    }
}
