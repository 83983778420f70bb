/*
 * Shows an IAPP package model as a WPF tree on the left and a detail pane on the right. The
 * constructor loads embedded icons, builds a fixed set of container nodes under a package root,
 * and then calls DisplayIApp to fill each container with one node per model item. Every node
 * carries an IAPP_VisualItem as its DataContext. UpdateTviGraphicsForContainer reads that item's
 * type and depth to decide whether the node starts expanded and what header it gets. When the
 * selection changes, the handler reads the same DataContext and builds a Grid of labels or a table
 * control for the chosen item, replacing whatever the right pane held.
 */
using AppVManifestClasses;
using RepackageAppV.IAPP;
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using Xceed.Wpf.Toolkit;

namespace SellaLor
{
    /// <summary>
    /// Interaction logic for IAPP_Viewer.xaml
    /// </summary>
    public partial class IAPP_Viewer : UserControl
    {
        // =================================================== >
        // local members >
        IAPP IApp; // this is the ref to the top-level working class for editing.
        // <------------------------------------------------->
        TreeViewItem Tvi_IApp;
        /// <summary>
        /// Fixed container nodes, kept as fields so the Display_ methods can append item nodes
        /// under the right parent once the constructor has built the containers.
        /// </summary>
        TreeViewItem Tvi_AppIds;
        TreeViewItem Tvi_ExecutableFiles;
        TreeViewItem Tvi_FgApps;
        TreeViewItem Tvi_VServices;
        TreeViewItem Tvi_RefInternalApps;
        TreeViewItem Tvi_RefExternalApps;
        TreeViewItem Tvi_UnrefApps;

        /// <summary>
        /// Shared by tree headers and detail labels, so both panes use one font family and size 14.
        /// </summary>
        FontFamily UseFontFamily = new FontFamily("Microsoft Sans Serif");
        double UseFontSize = 14.0;

        /// <summary>
        /// Foreground for every text header built in UpdateTviGraphicsForContainer.
        /// </summary>
        SolidColorBrush ContainerFGColor = new SolidColorBrush(System.Windows.Media.Colors.Black);
        SolidColorBrush itemFGColor1 = new SolidColorBrush(System.Windows.Media.Colors.DarkGray);
        SolidColorBrush itemFGColor2 = new SolidColorBrush(System.Windows.Media.Colors.Gray);
        SolidColorBrush ColorHighlight = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
        /// <summary>
        /// Nodes whose VisualDepth is below this value start expanded. The depth arguments passed
        /// in this class run from 0 to 4, so every node built here opens.
        /// </summary>
        int DefaultExpandLevel = 6;

        /// <summary>
        /// Header icons, each filled once in the constructor from an embedded resource. The 48
        /// variants are separate resources, so each size has its own image.
        /// </summary>
        ImageSource ImageSourceContainerPkg;
        ImageSource ImageSourceContainerAppId;
        ImageSource ImageSourceContainerApp;
        ImageSource ImageSourceContainerSvc;
        
        ImageSource ImageSourceItemAppId;
        ImageSource ImageSourceItemService;
        ImageSource ImageSourceItemServiceAuto;
        ImageSource ImageSourceItemServiceDisabled;
        ImageSource ImageSourceItemServiceManual;
        ImageSource ImageSourceItemServiceUnvalidated;
        ImageSource ImageSourceItemExecutableFile;
        ImageSource ImageSourceOverlayX12;

        ImageSource ImageSourceItemService48;
        ImageSource ImageSourceItemServiceAuto48;
        ImageSource ImageSourceItemServiceDisabled48;
        ImageSource ImageSourceItemServiceManual48;
        ImageSource ImageSourceItemServiceUnvalidated48;

        /// <summary>
        /// Icon sets handed to every VService node in UpdateTviGraphicsForContainer, so all service
        /// headers share the same image instances.
        /// </summary>
        List<ImageSource> ServiceImageSources12 = new List<ImageSource>();
        List<ImageSource> ServiceImageSources48 = new List<ImageSource>();

        // <================================================= < 
        public IAPP_Viewer(IAPP iapp)
        {
            // Must run first, because TV_ViewIAPP and Grid_RightSide come from the XAML and are
            // null until it does.
            InitializeComponent();

            // local refs
            this.IApp = iapp;

            // Depth given to each container node: 0 for the package root, 1 for its four direct
            // containers, and 2 for the three containers under Foreground Apps.
            int lv = 0; // indent level

            // ----------------------------------------------------------------------------- < 
            Assembly a = Assembly.GetExecutingAssembly();
            // Icons are loaded before any node is built, because UpdateTviGraphicsForContainer
            // reads these fields. The names follow the embedded-resource pattern of root
            // namespace, folder and file name.
            ImageSourceContainerPkg = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ContainerPkg.ico");
            ImageSourceContainerAppId = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ContainerAppId.ico");
            ImageSourceContainerApp = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ContainerApp.ico");
            ImageSourceContainerSvc = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ContainerSvc.ico");
          
            ImageSourceItemAppId = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.AppId.ico");
            ImageSourceItemService = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.Service.ico");
            ImageSourceItemServiceAuto = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ServiceAuto.ico");
            ImageSourceItemServiceDisabled = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ServiceDisabled.ico");
            ImageSourceItemServiceManual = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ServiceManual.ico");
            ImageSourceItemServiceUnvalidated = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ServiceUnValidated.ico");
            ImageSourceItemExecutableFile = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.FileGeneric.ico");
            ImageSourceItemService48 = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.Service48.ico");
            ImageSourceItemServiceAuto48 = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ServiceAuto48.ico");
            ImageSourceItemServiceDisabled48 = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ServiceDisabled48.ico");
            ImageSourceItemServiceManual48 = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ServiceManual48.ico");
            ImageSourceItemServiceUnvalidated48 = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.ServiceUnValidated48.ico");
            ImageSourceOverlayX12 = ImageSourceFromEmbeddedIcon(a, "SellaLor.Icons.OverlayX12.ico");
            // Both lists keep the order unvalidated, auto, manual, disabled. The 12 list adds the
            // overlay as a fifth entry, so it holds five images and the 48 list holds four; each
            // VService receives them in this order.
            ServiceImageSources12.Add(ImageSourceItemServiceUnvalidated);
            ServiceImageSources12.Add(ImageSourceItemServiceAuto);
            ServiceImageSources12.Add(ImageSourceItemServiceManual);
            ServiceImageSources12.Add(ImageSourceItemServiceDisabled);
            ServiceImageSources12.Add(ImageSourceOverlayX12);
            ServiceImageSources48.Add(ImageSourceItemServiceUnvalidated48);
            ServiceImageSources48.Add(ImageSourceItemServiceAuto48);
            ServiceImageSources48.Add(ImageSourceItemServiceManual48);
            ServiceImageSources48.Add(ImageSourceItemServiceDisabled48);

            // > --------------------------------------------------------------------------
            
            // TVI_IApp                                                         < TVI_Iapp
            lv = 0;
            // Root node. Its parent argument is null because it sits directly in TV_ViewIAPP.
            // DataContext is set before UpdateTviGraphicsForContainer, which casts it back.
            Tvi_IApp = new TreeViewItem();
            IAPP_VisualItem IApp_Item = new IAPP_VisualItem(IAPP_ItemTypes.ContainerPackage, "Package", this.IApp, Tvi_IApp, null, lv);
            Tvi_IApp.DataContext = IApp_Item;
            UpdateTviGraphicsForContainer(Tvi_IApp);
            // Only the root goes into the TreeView itself; every other node is added to a parent
            // node's Items.
            this.TV_ViewIAPP.Items.Add(Tvi_IApp);
// =============================================>

            // TVI Containers        
            
            // TVI_AppIds                                                       < TVI_AppIds
            ++lv;
            Tvi_AppIds = new TreeViewItem();
            // Each container node wraps a model collection and names its parent node. lv is now 1
            // and stays 1 for the next three containers.
            IAPP_VisualItem AppIds_Item = new IAPP_VisualItem(IAPP_ItemTypes.ContainerAppIds, "ApplicationIds", this.IApp.AppIds, Tvi_AppIds, Tvi_IApp, lv);
            Tvi_AppIds.DataContext = AppIds_Item;
            UpdateTviGraphicsForContainer(Tvi_AppIds);
            Tvi_IApp.Items.Add(Tvi_AppIds);
// =============================================>

            // TVI_MediaExecutables                                             < TVI_ExecutableFiles
            Tvi_ExecutableFiles = new TreeViewItem();
            // This container is tagged ExecutableFile rather than a container type. Its header
            // therefore falls to the default icon, and selecting it runs the ExecutableFile
            // branch, which shows something only if its DataContext casts to IAPP_ExecutableFile.
            IAPP_VisualItem ExecutableFiles_Item = new IAPP_VisualItem(IAPP_ItemTypes.ExecutableFile, "Executables", this.IApp.ExecutableFiles, Tvi_ExecutableFiles, Tvi_IApp, lv);
            Tvi_ExecutableFiles.DataContext = ExecutableFiles_Item;
            UpdateTviGraphicsForContainer(Tvi_ExecutableFiles);
            Tvi_IApp.Items.Add(Tvi_ExecutableFiles);
// =============================================>

            // TVI_FgApps                                                       < TVI_FgApps
            Tvi_FgApps = new TreeViewItem();
            // GenericContainer has no icon case of its own, so it takes the default container-app
            // icon, and the selection handler leaves the pane empty for it.
            IAPP_VisualItem FgApps_Item = new IAPP_VisualItem(IAPP_ItemTypes.GenericContainer, "Foreground Apps", this.IApp.ForegroundApps, Tvi_FgApps, Tvi_IApp, lv);
            Tvi_FgApps.DataContext = FgApps_Item;
            UpdateTviGraphicsForContainer(Tvi_FgApps);
            Tvi_IApp.Items.Add(Tvi_FgApps);
// =============================================>

            // TVI_VServices                                                    < TVI_VServices
            Tvi_VServices = new TreeViewItem();
            IAPP_VisualItem VServices_Item = new IAPP_VisualItem(IAPP_ItemTypes.ContainerServices, "Services Apps", this.IApp.VServices, Tvi_VServices, Tvi_IApp, lv);
            Tvi_VServices.DataContext = VServices_Item;
            UpdateTviGraphicsForContainer(Tvi_VServices);
            Tvi_IApp.Items.Add(Tvi_VServices);
            // Raised to 2 after the last top-level container, so the three containers built next
            // sit one level deeper.
            ++lv;
// =============================================>

            // TVI Containers under Tvi_FgApp                                      

            // TVI_RefInternalApps                                              < TVI_RefInternalApps
            Tvi_RefInternalApps = new TreeViewItem();
            // These three containers are children of Tvi_FgApps rather than the root. They wrap
            // the ReferencedInternals, ReferencedExternals and UnReferenceds collections of
            // ForegroundApps.
            IAPP_VisualItem RefInternalApps_Item = new IAPP_VisualItem(IAPP_ItemTypes.ContainerInternals, "Internal Apps", this.IApp.ForegroundApps.ReferencedInternals, Tvi_RefInternalApps, Tvi_FgApps, lv);
            Tvi_RefInternalApps.DataContext = RefInternalApps_Item;
            UpdateTviGraphicsForContainer(Tvi_RefInternalApps);
            Tvi_FgApps.Items.Add(Tvi_RefInternalApps);
// =============================================>

            // TVI_RefExternalApps                                              < TVI_RefExternalApps
            Tvi_RefExternalApps = new TreeViewItem();
            IAPP_VisualItem RefExternalApps_Item = new IAPP_VisualItem(IAPP_ItemTypes.ContainerExternals, "External Apps", this.IApp.ForegroundApps.ReferencedExternals, Tvi_RefExternalApps, Tvi_FgApps, lv);
            Tvi_RefExternalApps.DataContext = RefExternalApps_Item;
            UpdateTviGraphicsForContainer(Tvi_RefExternalApps);
            Tvi_FgApps.Items.Add(Tvi_RefExternalApps);
// =============================================>

            // TVI_UnrefApps                                                    < TVI_UnrefApps
            Tvi_UnrefApps = new TreeViewItem();
            // ContainerUnreferenceds has no icon case, so it shows the default container-app icon.
            IAPP_VisualItem UnrefApps_Item = new IAPP_VisualItem(IAPP_ItemTypes.ContainerUnreferenceds, "Unreferenced Apps", this.IApp.ForegroundApps.UnReferenceds, Tvi_UnrefApps, Tvi_FgApps, lv);
            Tvi_UnrefApps.DataContext = UnrefApps_Item;
            UpdateTviGraphicsForContainer(Tvi_UnrefApps);
            Tvi_FgApps.Items.Add(Tvi_UnrefApps);
// =============================================>
        // ----------------------------------------------------------------------------- >


            DisplayIApp();
        }


        /// <summary>
        /// Fills the containers, so it must follow the constructor's container setup, since each
        /// Display_ method appends to a Tvi_ field. Items under the level-1 containers get depth 3,
        /// and those under the level-2 containers get depth 4.
        /// </summary>
        private void DisplayIApp()
        {
            Display_AppIds(3);
            Display_ExecutableFiles(3);
            Display_Internals(4);
            Display_Externals(4);
            Display_Unreferenceds(4);
            Display_VServices(3);
        }

        // ----------------------------------------------------------------------------- < 

        private void Display_AppIds(int level)
        {
            // AppIds (shortcut, AppExecutionAlias, file assoc)
            foreach (IAPP_AppId iappid in IApp.AppIds.Items)
            {
                // One node per AppId, in collection order; an empty collection leaves the
                // container with no children. DataContext is set before
                // UpdateTviGraphicsForContainer because that method reads it.
                TreeViewItem tvi = new TreeViewItem();
                IAPP_VisualItem appi = new IAPP_VisualItem(IAPP_ItemTypes.AppId, iappid.DisplayName, iappid, tvi, Tvi_AppIds, level);
                tvi.DataContext = appi;
                UpdateTviGraphicsForContainer(tvi);
                this.Tvi_AppIds.Items.Add(tvi);
            }
        }

        private void Display_ExecutableFiles(int level)
        {
            // ExecutableFiles
            foreach (IAPP_ExecutableFile iexef in IApp.ExecutableFiles.Items)
            {
                TreeViewItem tvi = new TreeViewItem();
                // The header text comes from DisplayName. The model item itself is kept in the
                // visual item so the selection handler can get it back.
                IAPP_VisualItem appi = new IAPP_VisualItem(IAPP_ItemTypes.ExecutableFile, iexef.DisplayName, iexef, tvi, Tvi_ExecutableFiles, level);
                tvi.DataContext = appi;
                UpdateTviGraphicsForContainer(tvi);
                this.Tvi_ExecutableFiles.Items.Add(tvi);
            }
        }

        /// <summary>
        /// Internal, External and Unreferenced nodes all wrap a ForegroundApp. Only the item type
        /// and parent differ, and the type decides which branch of the selection handler runs.
        /// </summary>
        private void Display_Internals(int level)
        {
            // Main window app were executable lands
            foreach (ForegroundApp fgApp  in IApp.ForegroundApps.ReferencedInternals.Items)
            {
                TreeViewItem tvi = new TreeViewItem();
                IAPP_VisualItem appi = new IAPP_VisualItem(IAPP_ItemTypes.Internal, fgApp.DisplayName, fgApp, tvi, Tvi_RefInternalApps, level);
                tvi.DataContext = appi;
                UpdateTviGraphicsForContainer(tvi);
                this.Tvi_RefInternalApps.Items.Add(tvi);
            }
        }

        private void Display_Externals(int level)
        {
            // Main window app were executable lands
            foreach (ForegroundApp fgApp in IApp.ForegroundApps.ReferencedExternals.Items)
            {
                TreeViewItem tvi = new TreeViewItem();
                IAPP_VisualItem appi = new IAPP_VisualItem(IAPP_ItemTypes.External, fgApp.DisplayName, fgApp, tvi, Tvi_RefExternalApps, level);
                tvi.DataContext = appi;
                UpdateTviGraphicsForContainer(tvi);
                this.Tvi_RefExternalApps.Items.Add(tvi);
            }
        }

        private void Display_Unreferenceds(int level)
        {
            // Main window app were executable lands
            foreach (ForegroundApp fgApp in IApp.ForegroundApps.UnReferenceds.Items)
            {
                TreeViewItem tvi = new TreeViewItem();
                IAPP_VisualItem appi = new IAPP_VisualItem(IAPP_ItemTypes.Unreferenced, fgApp.DisplayName, fgApp, tvi, Tvi_UnrefApps, level);
                tvi.DataContext = appi;
                UpdateTviGraphicsForContainer(tvi);
                this.Tvi_UnrefApps.Items.Add(tvi);
            }
        }

        private void Display_VServices(int level)
        {

            // Virtual services
            foreach (VService svc in IApp.VServices.Items)
            {
                TreeViewItem tvi = new TreeViewItem();
                // Service nodes take their label from the underlying CtItem.
                // UpdateTviGraphicsForContainer then replaces their header with a
                // UserControl_Header.
                IAPP_VisualItem appi = new IAPP_VisualItem(IAPP_ItemTypes.Service, svc.CtItem.DisplayName, svc, tvi, Tvi_VServices, level);
                tvi.DataContext = appi;
                UpdateTviGraphicsForContainer(tvi);
                this.Tvi_VServices.Items.Add(tvi);
            }
        }

        // ----------------------------------------------------------------------------- < 

        internal bool UpdateTviGraphicsForContainer(TreeViewItem tvi)
        {
            // Never changed below, so the method returns false on both exits.
            bool result = false;
            // The node's DataContext must already hold an IAPP_VisualItem; the null-forgiving cast
            // relies on every caller setting it first.
            IAPP_VisualItem iap_vi = (tvi.DataContext as IAPP_VisualItem)!;

            // Example: a depth-4 ForegroundApp node is below 6 and opens, while a node at depth 6
            // or more would stay collapsed.
            if (iap_vi.VisualDepth < DefaultExpandLevel)
            {
                tvi.IsExpanded = true;
            }

            // Created for every node, but attached only when the switch continues to the
            // StackPanel header.
            Image image = new Image();

            switch (iap_vi.ItemType)
            {
                case IAPP_ItemTypes.AppId:
                    image.Source = this.ImageSourceItemAppId;
                    break;

                case IAPP_ItemTypes.ContainerAppIds:
                    image.Source = this.ImageSourceContainerAppId;
                    break;

                // Container types map to their own icons; the External and Internal containers
                // share one.
                case IAPP_ItemTypes.ContainerExternals:
                    image.Source = this.ImageSourceContainerApp;
                    break;

                case IAPP_ItemTypes.ContainerInternals:
                    image.Source = this.ImageSourceContainerApp;
                    break;

                case IAPP_ItemTypes.ContainerPackage:
                    image.Source = this.ImageSourceContainerPkg;
                    break;

                case IAPP_ItemTypes.ContainerServices:
                    image.Source = this.ImageSourceContainerSvc;
                    break;

                // A VService gets a custom header control instead of icon plus text. It is first
                // given both icon lists, then wrapped, and the method returns before any
                // StackPanel is made. If the cast fails, it falls back to the plain service icon.
                case IAPP_ItemTypes.Service:
                    VService? svc = iap_vi.DataContext as VService;
                    if (svc != null)
                    {
                        svc.SetImages12(this.ServiceImageSources12);
                        svc.SetImages48(this.ServiceImageSources48);
                        UserControl_Header headersvc = new UserControl_Header(iap_vi.ItemType, svc);
                        tvi.Header = headersvc;
                        return result;
                    }
                    image.Source = this.ImageSourceItemService;
                    break;

                // Covers ExecutableFile, GenericContainer, Internal, External, Unreferenced,
                // ContainerUnreferenceds and every other type without a case, all of which share
                // the container-app icon.
                default:
                    image.Source = this.ImageSourceContainerApp;  // fall thru the above cases
                    break;
            }

            // Default header: the icon and the name side by side, with a 2-unit gap left of the
            // text, in the shared font and black foreground.
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(image);
            TextBlock textBlock = new TextBlock();
            textBlock.Text = iap_vi.Name;
            textBlock.Margin = new Thickness(2, 0, 0, 0);
            textBlock.FontSize = UseFontSize;
            textBlock.FontFamily = UseFontFamily;
            textBlock.Foreground = this.ContainerFGColor;
            sp.Children.Add(textBlock);
            tvi.Header = sp;
            return result;
        }

        private ImageSource ImageSourceFromEmbeddedIcon(System.Reflection.Assembly thisExe, string embeddedreference)
        {
            // Reads the icon from the assembly's manifest resources; GetManifestResourceStream
            // returns null when no resource has that name.
            System.IO.Stream? imageStream = thisExe.GetManifestResourceStream(embeddedreference);
            // System.Drawing decodes the icon resource into a GDI+ Bitmap, which is then turned
            // into a GDI bitmap handle and from that into a WPF BitmapSource.
            System.Drawing.Bitmap bitmap = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(imageStream!);
            imageStream!.Dispose();

            // Int32Rect.Empty converts the whole bitmap. The temporary Image only carries the
            // BitmapSource and is discarded once its Source is returned.
            return new Image { Source = Imaging.CreateBitmapSourceFromHBitmap(bitmap.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()) }.Source;
        }
        
        // ----------------------------------------------------------------------------- < 

        // ----------------------------------------------------------------------------- <
        private void FilterFindButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Button_ExpandAll_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Button_CollapseAll_Click(object sender, RoutedEventArgs e)
        {

        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void Grid_Left_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        private void TV_ViewIAPP_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void Grid_Right_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }


        // ----------------------------------------------------------------------------- <
        private void TV_ViewIAPP_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is null when the selection is cleared. The pane is emptied first in every
            // case, so only the current item's view remains.
            TreeViewItem? newtvi = e.NewValue as TreeViewItem;
            this.Grid_RightSide.Children.Clear();

            if (newtvi != null)
            {
                IAPP_VisualItem? iapvi = newtvi.DataContext as IAPP_VisualItem;

                // Branches on the visual item's type. Every container type leaves the pane empty
                // except ContainerServices, which shows a table of all services.
                switch (iapvi!.ItemType)
                {
                    case IAPP_ItemTypes.GenericContainer:
                        break;

                    case IAPP_ItemTypes.ContainerPackage:
                    case IAPP_ItemTypes.ContainerAppIds:
                    case IAPP_ItemTypes.ContainerInternals:
                    case IAPP_ItemTypes.ContainerExternals:
                    case IAPP_ItemTypes.ContainerUnreferenceds:
                    case IAPP_ItemTypes.ContainerServicesValidated:
                    case IAPP_ItemTypes.ContainerServicesUnValidated:
                        break;

                    case IAPP_ItemTypes.AppId:
                        // get the tvi's IAPP_AppId
                        IAPP_AppId? iappid = iapvi.DataContext as IAPP_AppId;
                        if (iappid != null)
                        {
                            // AppId and External views sit in a ScrollViewer with vertical
                            // scrolling on demand and horizontal scrolling off, so tall content
                            // scrolls inside the pane. The other item views are added to the pane
                            // directly.
                            ScrollViewer sv = new ScrollViewer();
                            sv.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                            sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;

                            Grid grid_appidview = CreateRightGraphic_AppId(iappid);
                            sv.Content = grid_appidview;

                            // Row and column 0 place the view in the first cell of Grid_RightSide.
                            Grid.SetColumn(sv, 0);
                            Grid.SetRow(sv, 0);

                            Grid_RightSide.Children.Add(sv);
                        }
                        break;


                    case IAPP_ItemTypes.ExecutableFile:
                        IAPP_ExecutableFile? iexef = iapvi.DataContext as IAPP_ExecutableFile;
                        if (iexef != null)
                        {
                            Grid grid_iexefview = CreateRightGraphic_ExecutableFile(iexef);
                            Grid.SetColumn(grid_iexefview, 0);
                            Grid.SetRow(grid_iexefview, 0);
                            Grid_RightSide.Children.Add(grid_iexefview);
                        }
                        break;

                    case IAPP_ItemTypes.Internal:
                        // Internal, External and Unreferenced all render through
                        // CreateRightGraphic_ForegroundApp; only External adds the ScrollViewer.
                        ForegroundApp? ierefinternal = iapvi.DataContext as ForegroundApp;
                        if (ierefinternal != null)
                        {
                            Grid grid_ifgaview = CreateRightGraphic_ForegroundApp(ierefinternal);
                            Grid.SetColumn(grid_ifgaview, 0);
                            Grid.SetRow(grid_ifgaview, 0);
                            Grid_RightSide.Children.Add(grid_ifgaview);
                        }
                        break;

                    case IAPP_ItemTypes.External:
                        ForegroundApp? ierefexternal = iapvi.DataContext as ForegroundApp;
                        if (ierefexternal != null)
                        {
                            ScrollViewer sv = new ScrollViewer();
                            sv.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                            sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;

                            Grid grid_ifgaview = CreateRightGraphic_ForegroundApp(ierefexternal);
                            sv.Content = grid_ifgaview;

                            Grid.SetColumn(sv, 0);
                            Grid.SetRow(sv, 0);

                            Grid_RightSide.Children.Add(sv);
                        }
                        break;

                    case IAPP_ItemTypes.Unreferenced:
                        ForegroundApp? ierefunref = iapvi.DataContext as ForegroundApp;
                        if (ierefunref != null)
                        {
                            Grid grid_ifgaview = CreateRightGraphic_ForegroundApp(ierefunref);
                            Grid.SetColumn(grid_ifgaview, 0);
                            Grid.SetRow(grid_ifgaview, 0);
                            Grid_RightSide.Children.Add(grid_ifgaview);
                        }
                        break;

                    case IAPP_ItemTypes.ContainerServices:
                        ScrollViewer svsvcs = new ScrollViewer();
                        svsvcs.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                        svsvcs.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                        
                        // Takes the whole service list from the model rather than from the node,
                        // so this view lists every service in IApp.VServices.
                        Grid grid_svcsview = CreateRightGraphic_CotainerServices(this.IApp.VServices.Items);
 
                        svsvcs.Content = grid_svcsview;

                        Grid.SetColumn(svsvcs, 0);
                        Grid.SetRow(svsvcs, 0);

                        Grid_RightSide.Children.Add(svsvcs);
                        break;

                    case IAPP_ItemTypes.Service:
                        // A single service uses the same table control, given only this one
                        // VService.
                        VService? vsvc = iapvi.DataContext as VService;
                        if (vsvc != null)
                        {
                            Grid grid_svcview = CreateRightGraphic_Service(vsvc);
                            Grid.SetColumn(grid_svcview, 0);
                            Grid.SetRow(grid_svcview, 0);
                            Grid_RightSide.Children.Add(grid_svcview);
                        }
                        break;
                }
            }
        }

        // ----------------------------------------------------------------------------- <

        private Grid CreateRightGraphic_AppId(IAPP_AppId iappid)
        {
            // Build main up in here ---------------------v
            CT_Application ctapp = iappid.CTAppId;
            // Two-column layout: column 0 sizes to its widest caption, and column 1 takes the
            // remaining width. Each 30-unit row is added just before grv moves onto it, keeping
            // the row index and RowDefinitions in step.
            Grid appidview = new Grid();
                 
            int grv = 0;  // grid row

            ColumnDefinition colsjust = new ColumnDefinition();
            colsjust.Width = new GridLength(1, GridUnitType.Auto);
            appidview.ColumnDefinitions.Add(colsjust);
            ColumnDefinition colsrest = new ColumnDefinition();
            colsrest.Width = new GridLength(1, GridUnitType.Star);
            appidview.ColumnDefinitions.Add(colsrest);

            RowDefinition row0 = new RowDefinition();
            row0.Height = new GridLength(30);
            appidview.RowDefinitions.Add(row0);

            RowDefinition row1 = new RowDefinition();
            row1.Height = new GridLength(30);
            appidview.RowDefinitions.Add(row1);

            // Captions are bold and right-aligned in column 0; values are plain in column 1.
            appidview.Children.Add(CreateAppIdLabel("Name:", grv, 0, true, true));
            appidview.Children.Add(CreateAppIdLabel(ctapp.Id, grv, 1, false, false));
            ++grv;

            appidview.Children.Add(CreateAppIdLabel("Target:", grv, 0, true, true));
            appidview.Children.Add(CreateAppIdLabel(ctapp.Target, grv, 1, false, false));
            ++grv;

            // Optional sections each add their own row. Example: with TargetInPackage and Origin
            // set, no VisualElements and no references, the grid ends with four rows: Name,
            // Target, Target in Package?, Origin.
            if (ctapp.TargetInPackage_HasValue)
            {
                RowDefinition row3TIP = new RowDefinition();
                row3TIP.Height = new GridLength(30);
                appidview.RowDefinitions.Add(row3TIP);

                appidview.Children.Add(CreateAppIdLabel("Target in Package?", grv, 0, true, true));
                appidview.Children.Add(CreateAppIdLabel(ctapp.TargetInPackage.ToString()!, grv, 1, false, false));
                ++grv;
            }

            if (ctapp.Origin_HasValue)
            {
                RowDefinition row7ori = new RowDefinition();
                row7ori.Height = new GridLength(30);
                appidview.RowDefinitions.Add(row7ori);

                appidview.Children.Add(CreateAppIdLabel("Origin:", grv, 0, true, true));
                // An Origin other than Application or User leaves column 1 empty but still uses
                // the row.
                switch (ctapp.Origin)
                {
                    case ST_ApplicationOrigin.Application:
                        appidview.Children.Add(CreateAppIdLabel("Application:", grv, 1, false, false));
                        break;

                    case ST_ApplicationOrigin.User:
                        appidview.Children.Add(CreateAppIdLabel("User:", grv, 1, false, false));
                        break;

                    default:
                        break;
                }

                ++grv;
            }

            // The VisualElements caption takes a row of its own, and each non-null field adds a
            // line below it in column 1.
            if (ctapp.VisualElements != null)
            {
                RowDefinition rowvis = new RowDefinition();
                rowvis.Height = new GridLength(30);
                appidview.RowDefinitions.Add(rowvis);

                appidview.Children.Add(CreateAppIdLabel("VisualElements:", grv, 0, true, true));
                ++grv;

                if (ctapp.VisualElements.Name != null)
                {
                    RowDefinition rowvisname = new RowDefinition();
                    rowvisname.Height = new GridLength(30);
                    appidview.RowDefinitions.Add(rowvisname);

                    appidview.Children.Add(CreateAppIdLabel("Name: " + ctapp.VisualElements.Name, grv, 1, false, false));
                    ++grv;
                }

                if (ctapp.VisualElements.Description != null)
                {
                    RowDefinition rowvisdesc = new RowDefinition();
                    rowvisdesc.Height = new GridLength(30);
                    appidview.RowDefinitions.Add(rowvisdesc);
                    appidview.Children.Add(CreateAppIdLabel("Description" + ctapp.VisualElements.Description, grv, 1, false, false));  
                    ++grv;
                }

                if (ctapp.VisualElements.Version != null)
                {
                    RowDefinition rowvisver = new RowDefinition();
                    rowvisver.Height = new GridLength(30);
                    appidview.RowDefinitions.Add(rowvisver);
                    appidview.Children.Add(CreateAppIdLabel("Version" + ctapp.VisualElements.Version, grv, 1, false, false));
                    ++grv;
                }

                if (ctapp.VisualElements.Icon != null)
                {
                    RowDefinition rowvisicon = new RowDefinition();
                    rowvisicon.Height = new GridLength(30);
                    appidview.RowDefinitions.Add(rowvisicon);
                    appidview.Children.Add(CreateAppIdLabel("Icon" + ctapp.VisualElements.Icon, grv, 1, false, false));
                    ++grv;
                }
            }

            // The first sub-caption sits on the same row as References:. Each table then gets a
            // star-sized row spanning both columns, so it takes the leftover height. When both
            // counts are zero, only the caption row is shown.
            if (iappid.IsRefeerenced)
            {
                RowDefinition rowref = new RowDefinition();
                rowref.Height = new GridLength(30);
                appidview.RowDefinitions.Add(rowref);
                appidview.Children.Add(CreateAppIdLabel("References:", grv, 0, true, true));

                if (iappid.References2Shortcuts.Count > 0)
                {
                    appidview.Children.Add(CreateAppIdLabel("Shortcut References:", grv, 1, true, false));
                    ++grv;

                    // Star height lets the table take the space left after the fixed 30-unit rows.
                    RowDefinition rowshortcuts = new RowDefinition();
                    rowshortcuts.Height = new GridLength(1, GridUnitType.Star);
                    appidview.RowDefinitions.Add(rowshortcuts);

                    // Table of Shortcuts ---------

                    UserControl_Shortcuts shortcuts = new UserControl_Shortcuts();
                    // The shortcut table is given the AppId's own reference list.
                    shortcuts.SetShortcutList(iappid.References2Shortcuts);
                    Grid.SetRow(shortcuts, grv);
                    Grid.SetColumn(shortcuts, 0);
                    Grid.SetColumnSpan(shortcuts, 2);

                    appidview.Children.Add(shortcuts);
                    ++grv;
                }

                if (iappid.References2FTAs.Count > 0)
                {
                    appidview.Children.Add(CreateAppIdLabel("FTA References:", grv, 1, true, false));
                    ++grv;

                    RowDefinition rowftas = new RowDefinition();
                    rowftas.Height = new GridLength(1, GridUnitType.Star);
                    appidview.RowDefinitions.Add(rowftas);

                    UserControl_FTAs ftas = new UserControl_FTAs();
                    ftas.SetFtaList(iappid.References2FTAs);
                    Grid.SetRow(ftas, grv);
                    Grid.SetColumn(ftas, 0);
                    Grid.SetColumnSpan(ftas, 2);
                    appidview.Children.Add(ftas);
                    ++grv;
                }
            }

            return appidview;
        }


        private Grid CreateRightGraphic_ExecutableFile(IAPP_ExecutableFile iexef)
        {
            // Build main up in here ---------------------v
            Grid exefview = new Grid();
            int grv = 0;  // grid row

            ColumnDefinition colsjust = new ColumnDefinition();
            colsjust.Width = new GridLength(1, GridUnitType.Auto);
            exefview.ColumnDefinitions.Add(colsjust);
            ColumnDefinition colsrest = new ColumnDefinition();
            colsrest.Width = new GridLength(1, GridUnitType.Star);
            exefview.ColumnDefinitions.Add(colsrest);

            // Three fixed rows for DisplayName, PackagePath and SourcePath. The Size row is added
            // after them, giving four rows before any references.
            RowDefinition row0 = new RowDefinition();
            row0.Height = new GridLength(30);
            exefview.RowDefinitions.Add(row0);

            RowDefinition row1 = new RowDefinition();
            row1.Height = new GridLength(30);
            exefview.RowDefinitions.Add(row1);

            RowDefinition row2 = new RowDefinition();
            row2.Height = new GridLength(30);
            exefview.RowDefinitions.Add(row2);

            exefview.Children.Add(CreateAppIdLabel("DisplayName:", grv, 0, true, true));
            exefview.Children.Add(CreateAppIdLabel(iexef.DisplayName, grv, 1, false, false));
            ++grv;

            exefview.Children.Add(CreateAppIdLabel("PackagePath:", grv, 0, true, true));
            // The package and source paths come from the file's Ingredient, as does the
            // uncompressed size shown below.
            exefview.Children.Add(CreateAppIdLabel(iexef.Ingredient.PackageName, grv, 1, false, false));
            ++grv;

            exefview.Children.Add(CreateAppIdLabel("SourcePath:", grv, 0, true, true));
            exefview.Children.Add(CreateAppIdLabel(iexef.Ingredient.SourceName, grv, 1, false, false));
            ++grv;

            RowDefinition row3 = new RowDefinition();
            row3.Height = new GridLength(30);
            exefview.RowDefinitions.Add(row3);

            exefview.Children.Add(CreateAppIdLabel("Size:", grv, 0, true, true));
            exefview.Children.Add(CreateAppIdLabel(iexef.Ingredient.UncompressedSize.ToString(), grv, 1, false, false));
            ++grv;

            if (iexef.IsReferenced)
            {
                RowDefinition rowref = new RowDefinition();
                rowref.Height = new GridLength(30);
                exefview.RowDefinitions.Add(rowref);
                exefview.Children.Add(CreateAppIdLabel("References:", grv, 0, true, true));

                if (iexef.References2AppIds.Count > 0)
                {
                    exefview.Children.Add(CreateAppIdLabel("AppId References:", grv, 1, true, false));
                    ++grv;

                    // Each referenced AppId gets its own 30-unit row in column 1, with its name
                    // indented by spaces under the AppId References: caption. Example: two AppIds
                    // and no shortcuts fill rows 4 (caption) to 6, seven rows in all.
                    foreach (IAPP_AppId appId in iexef.References2AppIds)
                    {
                        RowDefinition rowapi = new RowDefinition();
                        rowapi.Height = new GridLength(30);
                        exefview.RowDefinitions.Add(rowapi);
                        exefview.Children.Add(CreateAppIdLabel("        " + appId.DisplayName, grv, 1, false, false));
                        ++grv;
                    }
                }

                // Shortcut references follow as a star-sized table spanning both columns, as in
                // the AppId view.
                if (iexef.References2Shortcuts.Count > 0)
                {
                    exefview.Children.Add(CreateAppIdLabel("Shortcut References:", grv, 1, true, false));
                    ++grv;

                    RowDefinition rowshortcuts = new RowDefinition();
                    rowshortcuts.Height = new GridLength(1, GridUnitType.Star);
                    exefview.RowDefinitions.Add(rowshortcuts);

                    // Table of Shortcuts ---------

                    UserControl_Shortcuts shortcuts = new UserControl_Shortcuts();
                    shortcuts.SetShortcutList(iexef.References2Shortcuts);
                    Grid.SetRow(shortcuts, grv);
                    Grid.SetColumn(shortcuts, 0);
                    Grid.SetColumnSpan(shortcuts, 2);

                    exefview.Children.Add(shortcuts);
                    ++grv;
                }
            }

            return exefview;
        }


        private Grid CreateRightGraphic_ForegroundApp(ForegroundApp fga)
        {
            // Foregound app
            Grid fgaview = new Grid();
            int grv = 0;  // grid row

            // Build main up in here ---------------------v
            ColumnDefinition colsjust = new ColumnDefinition();
            colsjust.Width = new GridLength(1, GridUnitType.Auto);
            fgaview.ColumnDefinitions.Add(colsjust);
            ColumnDefinition colsrest = new ColumnDefinition();
            colsrest.Width = new GridLength(1, GridUnitType.Star);
            fgaview.ColumnDefinitions.Add(colsrest);

            // Two fixed rows for DisplayName and FullName; the size and the references add rows
            // only when present.
            RowDefinition row0 = new RowDefinition();
            row0.Height = new GridLength(30);
            fgaview.RowDefinitions.Add(row0);

            RowDefinition row1 = new RowDefinition();
            row1.Height = new GridLength(30);
            fgaview.RowDefinitions.Add(row1);

            fgaview.Children.Add(CreateAppIdLabel("DisplayName:", grv, 0, true, true));
            fgaview.Children.Add(CreateAppIdLabel(fga.DisplayName, grv, 1, false, false));
            ++grv;

            fgaview.Children.Add(CreateAppIdLabel("FullName:", grv, 0, true, true));
            fgaview.Children.Add(CreateAppIdLabel(fga.FullName, grv, 1, false, false));
            ++grv;

            // A negative UncompressedFileSize skips the Size row, while zero is still shown.
            if (fga.UncompressedFileSize >= 0)
            {
                RowDefinition rowfileinfo = new RowDefinition();
                rowfileinfo.Height = new GridLength(30);
                fgaview.RowDefinitions.Add(rowfileinfo);

                fgaview.Children.Add(CreateAppIdLabel("Size:", grv, 0, true, true));
                fgaview.Children.Add(CreateAppIdLabel(fga.UncompressedFileSize.ToString(), grv, 1, false, false));
                ++grv;
            }

            // Only shortcut references are shown for a foreground app; with none, the References:
            // caption stands alone.
            if (fga.IsReferenced)
            {
                RowDefinition rowref = new RowDefinition();
                rowref.Height = new GridLength(30);
                fgaview.RowDefinitions.Add(rowref);
                fgaview.Children.Add(CreateAppIdLabel("References:", grv, 0, true, true));
                if (fga.References2Shortcuts.Count > 0)
                {
                    fgaview.Children.Add(CreateAppIdLabel("Shortcuts:", grv, 1, true, false));
                    ++grv;

                    RowDefinition rowshortcuts = new RowDefinition();
                    rowshortcuts.Height = new GridLength(1, GridUnitType.Star);
                    fgaview.RowDefinitions.Add(rowshortcuts);

                    // Table of Shortcuts ---------

                    UserControl_Shortcuts shortcuts = new UserControl_Shortcuts();
                    shortcuts.SetShortcutList(fga.References2Shortcuts);
                    Grid.SetRow(shortcuts, grv);
                    Grid.SetColumn(shortcuts, 0);
                    Grid.SetColumnSpan(shortcuts, 2);

                    fgaview.Children.Add(shortcuts);
                    ++grv;
                }
            }

            return fgaview;
        }


        private Grid CreateRightGraphic_CotainerServices(List<VService> svcs)
        {
            // Container of All Services

            // Main ---------------------v
            Grid svcview = new Grid();
            int grv = 0;  // grid row

            // One star column and one auto-height row, so the table fills the width and takes the
            // height it needs.
            ColumnDefinition colsrest = new ColumnDefinition();
            colsrest.Width = new GridLength(1, GridUnitType.Star);
            svcview.ColumnDefinitions.Add(colsrest);

            RowDefinition row0 = new RowDefinition();
            row0.Height = new GridLength(1, GridUnitType.Auto);
            svcview.RowDefinitions.Add(row0);

            
            // Table of Services ---------
                UserControl_VServices svcs_uc = new UserControl_VServices();
                // The whole list is passed to the table control; an empty list still builds the
                // control.
                svcs_uc.SetVServiceList(svcs);
                Grid.SetRow(svcs_uc, grv);
                Grid.SetColumn(svcs_uc, 0);
                svcview.Children.Add(svcs_uc);
                ++grv;

            return svcview;
        }

        private Grid CreateRightGraphic_Service(VService svc)
        {
            // single Service Item
            Grid svcview = new Grid();
            int grv = 0;  // grid row

            // Build main up in here ---------------------v
            ColumnDefinition colsrest = new ColumnDefinition();
            colsrest.Width = new GridLength(1, GridUnitType.Star);
            svcview.ColumnDefinitions.Add(colsrest);

            RowDefinition row0 = new RowDefinition();
            row0.Height = new GridLength(1, GridUnitType.Auto);
            svcview.RowDefinitions.Add(row0);

            // Table of Services ---------
            UserControl_VServices svcs_uc = new UserControl_VServices();
            // Same table control, given a single VService. WPF reduces the span of 5 to the grid's
            // one column.
            svcs_uc.SetVServiceList(svc);
            Grid.SetRow(svcs_uc, grv);
            Grid.SetColumn(svcs_uc, 0);
            Grid.SetColumnSpan(svcs_uc, 5);
            svcview.Children.Add(svcs_uc);
            ++grv;

            return svcview;
        }

        /// <summary>
        /// Builds one text cell for the detail grids. It only sets Grid.Row and Grid.Column, so the
        /// caller must add it to a Grid for those to apply. Bold marks captions, and RightJustify
        /// aligns them against the value column; all labels use the shared font and size.
        /// </summary>
        private Label CreateAppIdLabel(string s, int gridrow, int gridcol, bool bold, bool RightJustify)
        {
            Label lab = new Label();
            lab.Content = s;
            Grid.SetRow(lab, gridrow);
            Grid.SetColumn(lab, gridcol);
            if (RightJustify)
            {
                lab.HorizontalAlignment = HorizontalAlignment.Right;
            }
            if (bold)
            {
                lab.FontWeight = FontWeights.Bold;
            }
            lab.FontFamily = UseFontFamily;
            lab.FontSize = UseFontSize;
            return lab;
        }
    }
}
