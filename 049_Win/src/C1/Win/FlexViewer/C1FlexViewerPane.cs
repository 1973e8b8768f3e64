/*
 * A document preview control hosts a document source, renders its pages and exposes preview state,
 * export and paging options to the host form. The constructor validates the license for callers
 * signed with a different key, creates helper objects and a refresh timer, builds the layout and
 * then applies theme colors. Rendering starts through StartRenderTask from three places: assigning
 * DocumentSource, handle creation and EndInit, each only when a source exists and the pane is not
 * mid-initialization. The Busy flag and its busySetting companion stop overlapping operations;
 * changes requested while busy are recorded through MarkBusyPending. Paginated reads from the
 * source unless a local override is stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Export;
using C1.Win.BrataRel;
using C1.Win.C1Themes.Shared;
using C1.Win.DxToolkit;
using C1.Win.FlexViewer.Localization;
using C1.Util.Licensing;

namespace C1.Win.FlexViewer
{
    /// <summary>
    /// Represents a control showing the preview of the associated document.
    /// </summary>
    [C1Description("C1FlexViewerPane", "Represents a control showing the preview of the associated document.")]
    [ToolboxBitmap(typeof(C1FlexViewerPane), "C1FlexViewerPane.png")]
    [LicenseProvider(typeof(ProviderInfo))]
    [Designer(typeof(Design.FlexViewerPaneDesigner))]
    [ToolboxItem(true)]
    public partial class C1FlexViewerPane : DxControl, ISupportInitialize, INotifyPropertyChanged, IC1HighlightingManager, IC1ThemeControl
    {
        /// <summary>
        /// Key under which the constructor looks up, or creates on first use, the PaneService kept
        /// in the graphics context's StrokeStyleSettings store; GetPaneService returns the result.
        /// </summary>
        internal const string PaneKey = "C1FlexViewerPane";
        internal const bool LicenseCheckEnabled = true;
        internal const bool IsTrialMode = false;

        /// <summary>
        /// True between ISupportInitialize.BeginInit and EndInit. While it is set, assigning
        /// DocumentSource and creating the handle do not start rendering, and EndInit starts it
        /// instead once initialization ends.
        /// </summary>
        private bool isInitializing;
        private string statusText = string.Empty;
        /// <summary>
        /// busy backs Busy. busySetting is true only while the Busy setter runs, including its
        /// PropertyChanged notification, so a handler that tries to set Busy to true during that
        /// call gets an exception.
        /// </summary>
        private bool busy, busySetting;
        /// <summary>
        /// Set by MarkBusyPending when a change arrives while Busy is true, and cleared whenever
        /// Busy is set back to false.
        /// </summary>
        private bool needsRefresh;
        /// <summary>
        /// Backing field for OpenExportedFile; Export copies it to each exporter's Preview flag.
        /// </summary>
        private bool openExportedFile;
        /// <summary>
        /// Backing field for ShowExportOptions; Export copies it to each exporter's ShowOptions
        /// flag.
        /// </summary>
        private bool showFlexOptions = true;
        private ParameterStrings parameterStrings;
        private MiscStrings miscStrings;
        private ZoomDialogStrings zoomDialogStrings;
        /// <summary>
        /// Refers to the zoom dialog only while ShowZoomDialog's modal call is running; it is null
        /// before and after.
        /// </summary>
        private ZoomDialog activeZoomDialog;
        private CustomCursors customCursors;
        private PaneService paneService;
        /// <summary>
        /// Created and started with a 300 ms interval in the constructor and disposed in Dispose.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        internal const int DefaultBatchSize = 10;
        /// <summary>
        /// The document currently shown; null means no content. It changes only through
        /// ApplyDocumentSource.
        /// </summary>
        private BeldaTorSource documentSource;
        /// <summary>
        /// When a new source is applied this value moves into pendingLocation and is then cleared,
        /// so the previous position is not kept as the current one for the new document.
        /// </summary>
        private PageDestination pageContext;
        private List<PageView> pageList;
        /// <summary>
        /// Backing field for PageRefreshRate; the setter keeps it at 1 or more.
        /// </summary>
        private int viewerRefreshRate = 10;
        private int pendingCount;
        /// <summary>
        /// Both HasParameters and CanGenerate require this flag, so with it false neither reports
        /// true, whatever the input panel or source holds.
        /// </summary>
        private bool hasParameterPanel;
        /// <summary>
        /// Exposed internally as IsLoaded.
        /// </summary>
        private bool isInitialized;
        private bool useAsyncRendering = true;
        private bool hasPages;
        private bool hasWidePages;
        private bool hasOutlines;
        private bool isFitPending;
        /// <summary>
        /// Returned by Paginated only while paginatedOverridden is true; otherwise the getter asks
        /// the document source.
        /// </summary>
        private bool paginatedValue = true;
        /// <summary>
        /// True when Paginated holds a value of its own instead of following the source: during
        /// initialization, in design mode, without a source, or when the source was busy at the
        /// time of the change.
        /// </summary>
        private bool paginatedOverridden;
        private bool isCustomLayout;
        private bool ssrsMode;
        private bool isDirtyLayout;
        private bool isPreviewing;
        private bool isSearching;
        internal const bool IsDebugMode = false;
        private C1HighlightAttrs searchHighlight;
        private C1HighlightAttrs currentHighlight;
        private C1HighlightAttrs selectionHighlight;
        private string lastSearchText;
        private C1FindTextParams findParams;
        private int activeMatchIndex = -1;
        private C1TextSearchManager textSearchManager;
        private BeldaTorRange selectionRange;
        private bool isSelecting;
        private ClickHitInfo layoutEngine;
        private bool isZooming;
        private bool isScrolling;
        private bool isRotating;
        private bool isPrinting;
        private bool isExporting;
        private bool isThumbScrolling;
        private bool isOutlineOpen;
        private bool isContextOpen;
        private bool isUpdating;

        internal const int WideWidthThreshold = 260;
        #region layout constants
        private const int ActionNone = 0;
        private const int ActionFirst = 1;
        private const int ActionPrevious = 2;
        private const int ActionNext = 3;
        private const int ActionLast = 4;
        private const int ActionZoomIn = 5;
        private const int ActionZoomOut = 6;
        private const int ActionFitWidth = 7;
        private const int ActionFitPage = 8;
        private const int ActionRotate = 9;
        private const int ActionPrint = 10;
        private const int ActionSave = 11;
        private const int ActionSearch = 12;

        private const int ViewModeDefault = 0;
        private const int ViewModeSingle = 1;
        private const int ViewModeDouble = 2;
        #endregion
        #region initial values
        internal const FlexViewerRotateView DefaultRotateView = FlexViewerRotateView.NoRotation;
        internal const FlexViewerContentAlignment DefaultContentAlignment = FlexViewerContentAlignment.Near;

        internal const bool ShowToolbar = true;
        internal const bool ShowStatusBar = true;
        internal const bool AutoScroll = false;

        /// <summary>
        /// ActualSize mode pairs with a zoom factor of 1f, and MaxZoomValue sets the upper factor
        /// of 10f.
        /// </summary>
        internal const FlexViewerZoomMode DefaultZoomMode = FlexViewerZoomMode.ActualSize;
        internal const float DefaultZoomValue = 1f;
        internal const float ZoomStep = 0.05f;
        internal const float MaxZoomValue = 10f;
        internal const int MinZoomIndex = 1;
        internal const int DefaultZoomStep = 1;

        /// <summary>
        /// Static defaults for the per-instance layout fields below. Size and Padding are structs,
        /// so each instance field gets its own copy of these values.
        /// </summary>
        private static readonly Size DefaultPageOverpan = new Size(20, 20);
        private static readonly Size DefaultLinkOverpan = new Size(20, 20);
        private static readonly Size DefaultPageSpacing = new Size(12, 14);
        private static readonly Padding DefaultPageAreaPadding = new Padding(14);
        private static readonly Size DefaultLoadingPageSize = new Size(816, 360);
        private static readonly Padding DefaultPadding = new Padding(0);
        internal const ScrollBars DefaultScrollBars = ScrollBars.Both;
        internal const int DefaultBorderWidth = 0;
        internal const int DefaultGap = 6;

        private DxScrollViewer pageView;
        private SelectionController documentView;
        private ThumbnailPanel primaryHost;
        private HorizontalScrollController horizontalScroller;
        private FlexViewerRotateView rotateView;
        private FlexViewerContentAlignment contentAlignment;
        private bool continuousMode = true;
        private bool isCoverPage = true;
        private bool facingMode;
        private FlexViewerZoomMode zoomMode;
        private int pageColumns = 1;
        private int columnCount = 1;
        private int currentPage;
        private int lastPageIndex;
        private int visibleItemCount;
        /// <summary>
        /// Per-instance page layout settings, each starting from the matching static default above.
        /// </summary>
        private Size pageOverpanSize = DefaultPageOverpan;
        private Size linkOverpanSize = DefaultLinkOverpan;
        private Size pageGap = DefaultPageSpacing;
        private Padding areaPadding = DefaultPageAreaPadding;
        private Size loadingSize = DefaultLoadingPageSize;
        private ScrollBars scrollBarVisibility = DefaultScrollBars;
        private Padding outerPadding = DefaultPadding;
        private int outerGap;
        private int splitterSize = 6;
        private int pageCount;
        private int currentPage2;
        // The page that a search limited to the selection started on (-1: none).
        private int _limitedSearchPageIndex = -1;
        // The source generates on its own thread and reports back through Invoke.
        private bool _asyncGenerate = true;
        // The pages are loaded each time the page count reaches a multiple of this.
        private int _pageIncrement = 1;
        /// <summary>
        /// Navigation history lists. ClearHistory runs when a different or dirty document source is
        /// assigned and when the handle is destroyed.
        /// </summary>
        private List<PageDestination> backwardHistory = new List<PageDestination>();
        private List<PageDestination> forwardHistory = new List<PageDestination>();
        /// <summary>
        /// Receives the previous pageContext each time ApplyDocumentSource switches documents.
        /// </summary>
        private PageDestination pendingLocation;

        internal const int DefaultPrintDpi = 150;
        internal const int OutlineWidth = 190;
        internal const int ThumbGap = 6;
        internal const int PanelMargin = 10;
        internal const int PanelPadding = 10;
        internal const int ButtonSize = 40;
        internal const int IconSize = 20;
        internal const int ScrollStep = 10;
        internal const FlexViewerPanelAlignment DefaultPanelAlignment = FlexViewerPanelAlignment.Far;
        internal const bool ShowThumbnails2 = true;
        internal const bool ShowOutlines2 = false;

        private ThumbnailPanel outlineTree;
        private DxScrollViewer outlineArea;
        private OutlineSelection outlinePresenter;
        private PanelSplitter outlineSplitter;
        private float savedSplitRatio;
        private bool isZoomAnimating;
        /// <summary>
        /// Starts at 190, the same value as OutlineWidth.
        /// </summary>
        private int outlinePanelWidthValue = 190;
        private int outlineRightPaddingValue = 6;
        private int outlineVerticalPaddingValue = 10;
        private int outlineIndent0Value = 10;
        private int outlineIndent1Value = 40;
        private int outlineIndentStepValue = 20;
        private int outlineLineGapValue = 10;
        private FlexViewerPanelAlignment outlinePanelAlignmentValue = FlexViewerPanelAlignment.Far;
        private bool canShowOutlinesFlag = true;
        private bool isNavigating;
        private bool isDrawingOverlay;
        private bool isHovering;
        private bool isClickPending;
        private ViewElement focusedElement;
        private C1.Win.BeldaTor.Util.C1DXGraphics dxGraphics;
        private bool isDxReady;

        internal const int MinParamPanelWidth = 120;
        internal const int PanelWidthDefault = 190;
        internal const FlexViewerPanelAlignment DefaultPanelSide = FlexViewerPanelAlignment.Near;
        internal const bool UseDirectDraw = true;
        internal const bool UseSoftwareRender = false;

        private C1.Win.BrataRel.BrataRel inputPanel;
        private PanelSplitter paramSplitter;
        private ViewElement paramPanel;
        private List<ParameterEditor> customControls;
        private InputGroupHeader headerGroup;
        private InputButton inputButton;
        /// <summary>
        /// Starts at 190, the same value as PanelWidthDefault.
        /// </summary>
        private int paramPanelWidthValue = 190;
        private int groupIndentWidth;
        private FlexViewerPanelAlignment panelAlignment;
        private bool isLayoutDirty;
        private bool canShowParametersFlag = true;

        private bool isPrintPending;
        private PrinterSettings printerSettings;
        private C1.Util.DX.Storage.ComStreamProxy comStreamProxy;
        private C1.Util.DX.Storage.ComStream comStream;
        private C1.Util.DX.DXGI.PrintDocumentPackageTarget xpsPackageTarget;
        private C1.Util.DX.Direct2D.PrintControl d2dPrintControl;
        private string printJobNameOverride = string.Empty;
        private FlexViewerXpsType xpsOutputType;
        private static readonly Guid storageId = new Guid("9cae40a8-ded1-41c9-a9fd-d735ef33aeda");
        private static readonly Guid OpenXpsPackageTypeGuid = new Guid("0056bb72-8c9c-4612-bd0f-93012a87099d");
        private float dpiScaleX;
        private float dpiScaleY;
        private bool isDpiAware;
        #endregion

        #region default colors and fonts
        /// <summary>
        /// Static default colors and fonts are created once and shared by every instance; the
        /// instance fields further down start from them.
        /// </summary>
        private static readonly Color WorkspaceColor = Color.FromKnownColor(KnownColor.AppWorkspace);
        private static readonly Color LightColor = Color.White;
        private static readonly Color DarkColor = Color.Black;
        private static readonly Font TitleFont = new Font("Segoe UI", 14f);
        private static readonly Color AccentOrange = Color.FromArgb(244, 167, 33);
        private static readonly Color ErrorRed = Color.Red;
        private static readonly Color HighlightBlue = Color.FromArgb(128, 51, 153, 255);
        private static readonly Color ToolbarText = Color.White;
        private static readonly Color ButtonPressed = Color.FromArgb(210, 71, 38);
        private static readonly Color DefaultThumbAreaBackColor = Color.FromKnownColor(KnownColor.AppWorkspace);
        private static readonly Color DefaultThumbBackColorHot = Color.FromArgb(100, Color.White);
        private static readonly Color DefaultThumbBackColorSelected = Color.FromArgb(200, Color.MistyRose);
        private static readonly Color DefaultThumbBackColorPressed = Color.Tomato;
        private static readonly Color DeepBlue = Color.FromArgb(0, 95, 135);
        private static readonly Color DefaultThumbPageNumForeColor = Color.White;
        private static readonly Font BoldTitleFont = new Font("Segoe UI", 14f, FontStyle.Bold);
        private static readonly Color DefaultThumbPageAreaBackColor = Color.White;
        private static readonly Color PageBackground = Color.White;
        private static readonly Color ShadowGray = Color.FromArgb(154, 202, 202, 202);
        private static readonly Font ButtonFont = new Font("Segoe UI", 10f);
        private static readonly Color TextLight = Color.White;
        private static readonly Color ControlGray = Color.FromArgb(222, 222, 222);
        private static readonly Color OrangeHighlight = Color.FromArgb(221, 115, 90);
        private static readonly Color RedAccent = Color.FromArgb(210, 71, 38);
        private static readonly Color ButtonText = Color.Black;
        private static readonly Color LabelText = Color.Black;
        private static readonly Color MenuBackground = Color.White;
        private static readonly Color MenuText = Color.White;
        private static readonly Color DarkGray = Color.FromArgb(64, 64, 64);
        private static readonly Color SelectionBackground = Color.White;
        private static readonly Color SelectionText = Color.White;
        private static readonly Color DarkGrayEdge = Color.FromArgb(64, 64, 64);
        private static readonly Color LightBlueSelect = Color.LightBlue;
        private static readonly Color HotBackground = Color.White;
        private static readonly Color DefaultOutlineButtonForeColorPressed = Color.FromArgb(64, 64, 64);
        private static readonly Color DefaultOutlineButtonBackColorPressed = Color.SkyBlue;
        private static readonly Color DefaultOutlineButtonBorderColorPressed = Color.White;
        private static readonly Color DefaultParamHeaderBackColor = Color.FromArgb(220, 235, 240);
        private static readonly Color DefaultParamHeaderForeColor = Color.Empty;
        private static readonly Color DefaultParamErrorForeColor = Color.OrangeRed;
        private static readonly Color LightBlueHot = Color.LightBlue;

        /// <summary>
        /// Per-instance colors start at the static defaults. The constructor then calls
        /// ResetAllThemeColors after CreateLayout, so these initial values are only the starting
        /// point before that call.
        /// </summary>
        private Color pageAreaBackColor = WorkspaceColor;
        private Color pageFillColor = LightColor;
        private Color loadingPageForeColor = DarkColor;
        private Font regularFont;
        private Color findMatchHighlightColor = AccentOrange;
        private Color activeFindMatchHighlightColor = ErrorRed;
        private Color selectionHighlightColor = HighlightBlue;
        private Color touchGripBackColor = ToolbarText;
        private Color touchGripBorderColor = ButtonPressed;
        private Color thumbAreaBackColor = DefaultThumbAreaBackColor;
        private Color thumbBackColorHot = DefaultThumbBackColorHot;
        private Color thumbBackColorSelected = DefaultThumbBackColorSelected;
        private Color thumbBackColorPressed = DefaultThumbBackColorPressed;
        private Color thumbPageNumBackColor = DeepBlue;
        private Color thumbPageNumForeColor = DefaultThumbPageNumForeColor;
        private Font smallFont;
        private Color thumbPageAreaBackColor = DefaultThumbPageAreaBackColor;
        private Color outlineAreaBackColor = PageBackground;
        private Color outlineLineColor = ShadowGray;
        private Font captionFont;
        private Color outlineBackColorNormal = TextLight;
        private Color outlineBackColorHot = ControlGray;
        private Color outlineBackColorHotSelected = OrangeHighlight;
        private Color outlineBackColorSelected = RedAccent;
        private Color outlineForeColorNormal = ButtonText;
        private Color outlineForeColorHot = LabelText;
        private Color outlineForeColorHotSelected = MenuBackground;
        private Color outlineForeColorSelected = MenuText;
        private Color outlineButtonForeColorNormal = DarkGray;
        private Color outlineButtonBackColorNormal = SelectionBackground;
        private Color outlineButtonBorderColorNormal = SelectionText;
        private Color outlineButtonForeColorHot = DarkGrayEdge;
        private Color outlineButtonBackColorHot = LightBlueSelect;
        private Color outlineButtonBorderColorHot = HotBackground;
        private Color outlineForePressed = DefaultOutlineButtonForeColorPressed;
        private Color outlineBackPressed = DefaultOutlineButtonBackColorPressed;
        private Color outlineBorderPressed = DefaultOutlineButtonBorderColorPressed;
        private Color paramHeaderBack = DefaultParamHeaderBackColor;
        private Color paramHeaderFore = DefaultParamHeaderForeColor;
        private Color paramErrorFore = DefaultParamErrorForeColor;
        private Color splitterColor = LightBlueHot;
        #endregion

        #region theme keys
        /// <summary>
        /// Theme keys form a backslash-separated path. Each sub-path repeats the root prefix and
        /// every key ends with a backslash, so Outlines plus CollapseButton reads
        /// C1FlexViewer\Outlines\CollapseButton\.
        /// </summary>
        private const string ThemePathRoot = "C1FlexViewer\\";
        private const string ThemePathCommon = "C1FlexViewer\\Common\\";
        private const string ThemePathPreview = "C1FlexViewer\\Preview\\";
        private const string ThemePathOutlines = "C1FlexViewer\\Outlines\\";
        private const string ThemePathCollapseButton = "C1FlexViewer\\Outlines\\CollapseButton\\";
        private const string ThemePathParameters = "C1FlexViewer\\Parameters\\";
        private const string ThemePathThumbnails = "C1FlexViewer\\Thumbnails\\";
        /// <summary>
        /// State segments; each ends with a backslash like the path keys above.
        /// </summary>
        private const string ThemeStateDefault = "Default\\";
        private const string ThemeStateHot = "Hot\\";
        private const string ThemeStateHotPressed = "HotPressed\\";
        #endregion

        #region thumbnails
        /// <summary>
        /// Static thumbnail defaults, copied into the per-instance thumbnail fields below.
        /// </summary>
        private static readonly Size DefaultThumbPagePreviewSize = new Size(120, 150);
        private static readonly Size DefaultThumbPageNumSize = new Size(50, 40);
        private static readonly Padding DefaultThumbAreaPadding = new Padding(14, 14, 4, 4);
        private static readonly Padding DefaultThumbPadding = new Padding(10);
        internal const int ThumbScrollStep = 10;
        internal const FlexViewerThumbScrollDirection DefaultThumbDirection = FlexViewerThumbScrollDirection.Vertical;
        internal const bool ThumbSmoothScroll = true;
        internal const bool ThumbWrap = false;

        private DxScrollViewer thumbArea;
        private ThumbnailSelector thumbGrid;
        private Size thumbPageNumSize = DefaultThumbPageNumSize;
        private Size thumbPreviewSize = DefaultThumbPagePreviewSize;
        private Padding thumbAreaPadding = DefaultThumbAreaPadding;
        private Padding thumbPadding = DefaultThumbPadding;
        private int thumbPageNumSpacing = 10;
        private FlexViewerThumbScrollDirection scrollDirection;
        private bool isThumbDragging;
        private bool canShowThumbs = true;
        private bool isThumbVisible;
        /// <summary>
        /// Starts at -1 rather than 0.
        /// </summary>
        private int lastPageIndex2 = -1;
        private float scrollOffset;
        private PageDestination lastRequestedLocation;
        /// <summary>
        /// Static, so one lock object is shared by every pane instance in the process.
        /// </summary>
        private static readonly object syncLock = new object();
        /// <summary>
        /// Declared volatile, so a write made on one thread is seen by reads on another thread
        /// without taking a lock.
        /// </summary>
        private volatile bool isRenderCancelled;
        private C1.Win.BeldaTor.Util.C1DXGraphics graphics;
        private Queue<ThumbnailPanel2> renderQueue;
        private HashSet<int> queuedPageIds;
        #endregion

        #region initialization
        /// <summary>
        /// Referencing these types with typeof makes the runtime resolve their assemblies when the
        /// pane type is first initialized; the results of the GetType calls are thrown away.
        /// </summary>
        static C1FlexViewerPane()
        {
            typeof(C1.Win.BarCode.C1BarCode).GetType();
            typeof(C1.Win.Chart.FlexChart).GetType();
            typeof(C1.Win.SolteVex.ReportSession).GetType();
            typeof(C1.Zip.C1ZipFile).GetType();
        }

        /// <summary>
        /// Creates a new instance of <see cref="C1FlexViewerPane"/> class.
        /// </summary>
        public C1FlexViewerPane()
        {
            // License validation runs only when the calling assembly's public key differs from
            // this assembly's. Calls coming from an assembly signed with the same key skip the
            // check.
            if (!PrintHelpers.AreBytesEqual(Assembly.GetCallingAssembly().GetName().GetPublicKey(), Assembly.GetExecutingAssembly().GetName().GetPublicKey()))
            {
                ProviderInfo.Validate(typeof(C1FlexViewerPane), this);
            }
            // Helper objects and the timer are all created before CreateLayout runs, and
            // ResetAllThemeColors runs only after the layout exists.
            printerSettings = new PrinterSettings();
            parameterStrings = new ParameterStrings();
            zoomDialogStrings = new ZoomDialogStrings();
            miscStrings = new MiscStrings();
            customCursors = new CustomCursors();
            // The PaneService lives in the graphics context's settings store under PaneKey.
            // GetOrAddItem takes a factory, which is called to create the service when none is
            // stored yet.
            paneService = (PaneService)((IGraphicsContext)this).StrokeStyleSettings.GetOrAddItem(PaneKey, () => new PaneService());
            refreshTimer = new System.Windows.Forms.Timer();
            // The timer is started right away at a 300 ms interval, before any document is
            // assigned.
            refreshTimer.Interval = 300;
            refreshTimer.Start();

            CreateLayout();
            ResetAllThemeColors();
        }
        /// <summary>
        /// Cleans up the object being destroyed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on explicit disposal. ResizeSwapChainBuffers is the same
            // call made when a source is replaced and when the handle is destroyed.
            if (disposing)
            {
                refreshTimer.Dispose();
                ResizeSwapChainBuffers();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ISupportInitialize
        internal bool IsInitializing
        {
            get { return isInitializing; }
        }

        /// <summary>
        /// Designer-generated code calls BeginInit before setting properties, so a DocumentSource
        /// assigned during that phase is stored without starting a render.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            isInitializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            // Rendering starts here only if a source was assigned and the handle already exists.
            // If the handle comes later, OnHandleCreated starts it instead.
            isInitializing = false;
            if (documentSource != null && IsHandleCreated)
            {
                StartRenderTask();
            }
        }
        #endregion

        // show actual about box on request
        internal void ShowAboutBox()
        {
            ProviderInfo.ShowAboutBox(this);
        }

        #region Busy, StatusText, ...
        /// <summary>
        /// Gets or sets whether the pane is busy loading preview.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If <b>Busy</b> is <b>true</b> some operations like <see cref="C1.Win.BeldaTor.BeldaTorSource.Invalidate">Invalidate</see>
        /// on the associated document source are disabled, until the asynchronous generation process has completed.
        /// </para>
        /// <para>
        /// When <see cref="Busy"/> is <b>true</b>, the <see cref="FlexViewerContentAlignment.Justify"/> option is ignored.
        /// </para>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Busy
        {
            get { return busy; }
            set
            {
                // Only a change to true is guarded: setting true while already busy, or from
                // inside another Busy change, throws a FlexViewerException. Setting false is
                // always accepted, e.g. true then false then true succeeds, but true then true
                // throws.
                if (value)
                {
                    if (busy || busySetting)
                    {
                        throw new FlexViewerException(Localization.Strings.Misc.PaneIsBusy);
                    }
                }
                // busySetting stays raised through the PropertyChanged notification, so
                // IsBusyOrSetting reports true to handlers even when Busy is being cleared.
                busySetting = true;
                try
                {
                    busy = value;
                    // On a disposed pane the new value is still stored, but the cursor is not
                    // reset and no notification is raised.
                    if (!IsDisposed)
                    {
                        if (!value)
                        {
                            // Leaving the busy state discards any change recorded by
                            // MarkBusyPending and restores the default cursor.
                            needsRefresh = false;
                            Cursor = Cursors.Default;
                        }
                        OnPropertyChanged("Busy");
                    }
                }
                finally
                {
                    // The finally block clears busySetting even when a PropertyChanged handler
                    // throws, so later Busy changes are not blocked.
                    busySetting = false;
                }
            }
        }

        /// <summary>
        /// True while busy and also during any Busy change in progress; ShowZoomDialog uses it to
        /// stay closed in both cases.
        /// </summary>
        internal bool IsBusyOrSetting
        {
            get { return busy || busySetting; }
        }

        internal bool NeedsRefresh
        {
            get { return needsRefresh; }
        }

        /// <summary>
        /// Records that a change arrived while busy and raises PropertyChanged with the name "c".
        /// When Busy is false it does nothing. The Paginated setter calls it when the source is
        /// busy.
        /// </summary>
        internal void MarkBusyPending()
        {
            if (Busy)
            {
                needsRefresh = true;
                OnPropertyChanged("c");
            }
        }

        /// <summary>
        /// Gets or sets the text in the status line.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string StatusText
        {
            get { return statusText; }
            set
            {
                // A null value becomes an empty string, so StatusText never returns null.
                // Notification fires only on an actual change; assigning the same text twice
                // raises PropertyChanged once.
                if (value == null)
                {
                    value = string.Empty;
                }
                if (statusText != value)
                {
                    statusText = value;
                    OnPropertyChanged("StatusText");
                }
            }
        }

        /// <summary>
        /// Gets the miscellaneous UI strings.
        /// </summary>
        [C1Description("C1FlexViewerPane.MiscStrings", "Gets the miscellaneous UI strings.")]
        [C1Category("Strings")]
        [TypeConverter(typeof(GenericExpandableConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiscStrings MiscStrings
        {
            get { return miscStrings; }
        }

        /// @exclude
        /// <summary>
        /// Tests whether the <see cref="MiscStrings"/> should be persisted.
        /// </summary>
        /// <returns></returns>
        protected internal bool ShouldSerializeMiscStrings()
        {
            // Windows Forms designers call ShouldSerialize methods by naming convention; the
            // strings object is written to designer code only when PrintHelpers reports a property
            // worth persisting.
            return PrintHelpers.HasSerializableProperties(miscStrings);
        }

        /// <summary>
        /// Gets the UI strings displayed on the Parameters panel.
        /// </summary>
        [C1Description("C1FlexViewerPane.ParameterStrings", "Gets the UI strings displayed on the Parameters panel.")]
        [C1Category("Strings")]
        [TypeConverter(typeof(GenericExpandableConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ParameterStrings ParameterStrings
        {
            get { return parameterStrings; }
        }

        /// @exclude
        /// <summary>
        /// Tests whether the <see cref="ParameterStrings"/> should be persisted.
        /// </summary>
        /// <returns></returns>
        protected internal bool ShouldSerializeParameterStrings()
        {
            return PrintHelpers.HasSerializableProperties(parameterStrings);
        }

        /// <summary>
        /// Gets the UI strings for the Zoom dialog.
        /// </summary>
        [C1Description("C1FlexViewerPane.ZoomDialogStrings", "Gets the UI strings for the Zoom dialog.")]
        [C1Category("Strings")]
        [TypeConverter(typeof(GenericExpandableConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ZoomDialogStrings ZoomDialogStrings
        {
            get { return zoomDialogStrings; }
        }

        /// @exclude
        /// <summary>
        /// Tests whether the <see cref="ZoomDialogStrings"/> should be persisted.
        /// </summary>
        /// <returns></returns>
        protected internal bool ShouldSerializeZoomDialogStrings()
        {
            return PrintHelpers.HasSerializableProperties(zoomDialogStrings);
        }

        /// <summary>
        /// Opens a dialog box for specifying custom page zoom level.
        /// </summary>
        public void ShowZoomDialog()
        {
            // The dialog opens only when the pane is neither busy nor mid-change, has pages, and
            // ThumbViewActive is false; otherwise the call returns without any message.
            if (!IsBusyOrSetting && HasPages && !ThumbViewActive)
            {
                using (ZoomDialog dlg = new ZoomDialog())
                {
                    dlg.SetupFor(this, zoomDialogStrings);
                    // activeZoomDialog is set just around the modal ShowDialog call and reset
                    // before the using block disposes the dialog.
                    activeZoomDialog = dlg;
                    dlg.ShowDialog();
                    activeZoomDialog = null;
                }
            }
        }

        /// <summary>
        /// Gets the custom cursors used by C1FlexViewerPane.
        /// </summary>
        [C1Description("C1FlexViewerPane.CustomCursors", "The custom cursors used by C1FlexViewerPane.")]
        [C1Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CustomCursors CustomCursors
        {
            get { return customCursors; }
        }

        /// @exclude
        /// <summary>
        /// Tests whether the <see cref="CustomCursors"/> should be persisted.
        /// </summary>
        /// <returns></returns>
        protected internal bool ShouldSerializeCustomCursors()
        {
            return PrintHelpers.HasSerializableProperties(customCursors);
        }

        /// <summary>
        /// Returns the instance obtained from the settings store in the constructor.
        /// </summary>
        internal PaneService GetPaneService()
        {
            return paneService;
        }
        #endregion

        #region Hidden inherited members
        /// @exclude
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImeMode ImeMode
        {
            // The inherited member stays readable, but the empty setter ignores every assignment.
            get { return base.ImeMode; }
            set { }
        }

        /// @exclude
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false)]
        public override string Text
        {
            // Assigning Text has no effect; the getter still returns the base value.
            get { return base.Text; }
            set { }
        }

        /// @exclude
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler ImeModeChanged
        {
            // Empty accessors drop every handler, so subscribers to ImeModeChanged are never
            // called.
            add { }
            remove { }
        }

        /// @exclude
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler TextChanged
        {
            // Empty accessors drop every handler, so subscribers to TextChanged are never called.
            add { }
            remove { }
        }
        #endregion

        #region Export file
        /// <summary>
        /// Gets or sets whether to show <b>Export Options</b> dialog when exporting document.
        /// </summary>
        [C1Description("C1FlexViewerPane.ShowExportOptions", "Indicates if the Options dialog should be shown before exporting the document.")]
        [C1Category("Export")]
        [DefaultValue(true)]
        public bool ShowExportOptions
        {
            get
            {
                return showFlexOptions;
            }
            set
            {
                showFlexOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to open the document after exporting.
        /// </summary>
        [C1Description("C1FlexViewerPane.OpenExportedFile", "Indicates if the exported document should be opened after exporting to a file.")]
        [C1Category("Export")]
        [DefaultValue(false)]
        public bool OpenExportedFile
        {
            get
            {
                return openExportedFile;
            }
            set
            {
                openExportedFile = value;
            }
        }

        /// <summary>
        /// Exports the document associated with the viewer control to a file of a specified format.
        /// </summary>
        /// <remarks>
        /// Typical use is as a handler of the <b>Click</b> event of a Toolbar button or a Menu item.
        /// </remarks>
        public void Export()
        {
            // Returns without any message when busy or when there are no pages, so documentSource
            // is not read unless pages exist.
            if (Busy || !HasPages) return;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.AddExtension = true;
            dlg.AutoUpgradeEnabled = true;
            dlg.OverwritePrompt = true;
            dlg.Title = this.MiscStrings.Export;
            // Slash, colon, backslash, dot and double quote in the document name become
            // underscores in the suggested file name, e.g. Sales.Q1/2 becomes Sales_Q1_2, so a dot
            // in the name does not read as an extension.
            if (!string.IsNullOrEmpty(documentSource.DocumentName))
            {
                dlg.FileName = Regex.Replace(documentSource.DocumentName, @"[/:\\\.""]", "_");
            }
            dlg.ValidateNames = true;
            // The filter is built as one "name (*.ext)|*.ext" pair per provider joined by '|'. For
            // two providers PDF and HTML it reads PDF (*.pdf)|*.pdf|HTML (*.html)|*.html.
            StringBuilder sb = new StringBuilder();
            ExportProvider[] providers = documentSource.SupportedExportProviders;
            for (int i = 0; i < providers.Length; i++)
            {
                if (i > 0) sb.Append('|');
                ExportProvider provider = providers[i];
                sb.Append(provider.FormatName);
                sb.Append(@" (*." + provider.DefaultExtension + @")|*." + provider.DefaultExtension);
            }
            dlg.Filter = sb.ToString();
            DialogResult result = dlg.ShowDialog();
            // FilterIndex is 1-based, so choosing the second filter gives 2, and subtracting one
            // maps it to providers[1]. Both values are read before the dialog is disposed.
            int index = dlg.FilterIndex - 1;
            string filePath = dlg.FileName;
            dlg.Dispose();
            // The range check means a cancelled dialog or an empty provider list never reaches the
            // providers array.
            if (result == DialogResult.OK && index >= 0 && index < providers.Length)
            {
                // A new exporter is made per call and takes the chosen path plus the pane's
                // ShowExportOptions and OpenExportedFile settings.
                ExportFilter ef = providers[index].NewExporter();
                ef.FileName = filePath;
                ef.ShowOptions = this.ShowExportOptions;
                ef.Preview = this.OpenExportedFile;
                try
                {
                    string fileName = System.IO.Path.GetFileName(ef.FileName);
                    // The status line shows the exporting message before the export and the
                    // exported message only after documentSource.Export returns without throwing.
                    StatusText = string.Format(MiscStrings.ExportingFmt, documentSource.DocumentName, fileName);
                    documentSource.Export(ef);
                    StatusText = string.Format(MiscStrings.ExportedFmt, documentSource.DocumentName, fileName);
                }
                catch (Exception x)
                {
                    // Export failures are not rethrown; they go to OnOperationError tagged with
                    // FlexViewerErrorOperation.Export, and the exporter is still disposed in the
                    // finally block.
                    OnOperationError(new OperationErrorEventArgs(this, x, FlexViewerErrorOperation.Export));
                }
                finally
                {
                    ef.Dispose();
                }
            }
        }
        #endregion

        #region DocumentSource, Paginated
        /// <summary>
        /// Gets or sets a flag indicating if the content should be generated using asynchronous rendering.
        /// </summary>
        [C1Description("C1FlexViewerPane.UseAsyncRendering", "Indicates if the document should be generated asynchronously.")]
        [C1Category("DocumentSource")]
        [DefaultValue(true)]
        public bool UseAsyncRendering
        {
            get { return useAsyncRendering; }
            set { useAsyncRendering = value; }
        }

        /// <summary>
        /// Gets or sets the number of pages generated between the viewer refreshes its layout.
        /// </summary>
        [C1Description("C1FlexViewerPane.PageRefreshRate", "Gets or sets the number of pages generated between the viewer refreshes its layout.")]
        [C1Category("DocumentSource")]
        [DefaultValue(10)]
        public int PageRefreshRate
        {
            get { return viewerRefreshRate; }
            // Values below 1 are clamped, so 0 or -5 is stored as 1.
            set { viewerRefreshRate = Math.Max(1, value); }
        }

        /// <summary>
        /// Specifies the document shown by the viewer.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Setting the <see cref="DocumentSource"/> to <b>null</b> clears the existing content of the viewer.
        /// </para>
        /// </remarks>
        [C1Description("C1FlexViewerPane.DocumentSource", "Specifies the document shown by the viewer.")]
        [C1Category("DocumentSource")]
        [TypeConverter(typeof(C1FlexViewerPane.DocumentTypeConverter))]
        [DefaultValue(null)]
        public BeldaTorSource DocumentSource
        {
            get { return documentSource; }
            set
            {
                // Assigning the same source again reapplies it only when its Dirty flag is set;
                // assigning null when already null does nothing. Any accepted change clears the
                // navigation history before the new source is applied.
                if (documentSource != value || (value != null && value.Dirty))
                {
                    ClearHistory();
                    ApplyDocumentSource(value);
                }
            }
        }

        /// <summary>
        /// Indicates whether the content should be represented as set of fixed sized pages.
        /// </summary>
        [C1Description("C1FlexViewerPane.Paginated", "Indicates whether the content should be represented as set of fixed sized pages.")]
        [C1Category("DocumentSource")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool Paginated
        {
            get
            {
                // Without an override the getter follows the source, and it reports true when
                // there is no source.
                if (!paginatedOverridden)
                {
                    if (documentSource == null) return true;
                    return documentSource.Paginated;
                }
                return paginatedValue;
            }
            set
            {
                paginatedValue = value;
                // During initialization, in design mode or without a source, the value is only
                // stored as an override. Setting false also clears the thumbnail view.
                if (this.IsInitializing || DesignMode || documentSource == null)
                {
                    paginatedOverridden = true;
                    if (!value)
                    {
                        ClearThumbnailView(true);
                    }
                }
                else
                {
                    // With a live source the override is dropped first, so if the source already
                    // uses the requested mode nothing else happens and the getter follows the
                    // source.
                    paginatedOverridden = false;
                    if (documentSource.Paginated != value)
                    {
                        // sanity check
                        if ((value && !documentSource.Features.SupportsPaginated) ||
                            (!value && !documentSource.Features.SupportsNonPaginated))
                        {
                            paginatedValue = documentSource.Paginated;
                            return;
                        }

                        // An idle source is switched at once, the pane applies the new mode, and
                        // WaitRenderTask runs.
                        if (!documentSource.IsBusy)
                        {
                            documentSource.Paginated = value;
                            ApplyPaginatedMode();
                            WaitRenderTask();
                        }
                        else
                        {
                            // A busy source is left unchanged. The requested value is kept as an
                            // override so the getter reports it, the change is recorded as
                            // pending, and any active asynchronous operation on the source is
                            // cancelled.
                            paginatedOverridden = true;
                            MarkBusyPending();
                            if (documentSource.IsAsyncOperationActive())
                            {
                                documentSource.CancelAsync();
                            }
                        }
                    }
                }
            }
        }
        /// @exclude
        /// <summary>
        /// Tests whether the <see cref="Paginated"/> should be persisted.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializePaginated()
        {
            // Written by the designer only when an override exists and a source is assigned.
            return (paginatedOverridden && documentSource != null);
        }
        /// @exclude
        /// <summary>
        /// Resets <see cref="Paginated"/> to its default value.
        /// </summary>
        protected void ResetPaginated()
        {
            // Only the flag is cleared; paginatedValue stays, but the getter ignores it and
            // follows the source again.
            paginatedOverridden = false;
        }
        #endregion

        #region Internal state information
        /// <summary>
        /// Gets a flag indicating if the viewer has parameters to display.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasParameters
        {
            // True only when the parameter panel flag is set and the input panel holds at least
            // one item.
            get { return hasParameterPanel && inputPanel.Items.Count > 0; }
        }

        /// <summary>
        /// Gets a flag indicating if the viewer has pages to display.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasPages
        {
            get { return hasPages; }
        }

        /// <summary>
        /// Gets a flag indicating if the viewer contains wide pages.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasWidePages
        {
            get { return hasWidePages; }
            // The setter is internal, so only code inside the assembly can mark the document as
            // having wide pages.
            internal set { hasWidePages = value; }
        }

        /// <summary>
        /// Gets a flag indicating if the document contains outlines.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasOutlines
        {
            get { return hasOutlines; }
        }

        /// <summary>
        /// Gets a flag indicating if the viewer displays an SSRS report.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SsrsMode
        {
            get { return ssrsMode; }
        }

        internal bool IsLoaded
        {
            get { return isInitialized; }
        }

        internal bool IsFitPending
        {
            get { return isFitPending; }
            set { isFitPending = value; }
        }

        internal List<PageView> PendingItems
        {
            get { return pageList; }
        }

        /// <summary>
        /// Requires the parameter panel flag first, then asks the source whether generation is
        /// allowed.
        /// </summary>
        internal bool CanGenerate
        {
            get { return hasParameterPanel && documentSource.IsGenerateAllowed(); }
        }
        #endregion

        /// <summary>
        /// Calls WaitRenderTask only when not busy and generation is allowed; otherwise the call
        /// does nothing.
        /// </summary>
        internal void RefreshIfIdle()
        {
            if (!Busy && CanGenerate)
            {
                WaitRenderTask();
            }
        }

        /// <summary>
        /// The release step runs before the source is swapped, and the current position becomes
        /// pendingLocation while pageContext is cleared for the new document.
        /// </summary>
        private void ApplyDocumentSource(BeldaTorSource target)
        {
            ResizeSwapChainBuffers();
            documentSource = target;
            pendingLocation = pageContext;
            pageContext = null;
            // Rendering starts at once only with a non-null source, an existing handle, and
            // outside initialization and design mode. Otherwise it is left to OnHandleCreated or
            // EndInit. PropertyChanged is raised in every case, including when the source is set
            // to null.
            if (target != null && IsHandleCreated && !this.IsInitializing && !this.DesignMode)
            {
                StartRenderTask();
            }
            OnPropertyChanged("DocumentSource");
        }

        /// @exclude
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base handler runs first so the handle exists before StartRenderTask. The same
            // initialization and design-mode checks as ApplyDocumentSource apply.
            base.OnHandleCreated(e);
            if (documentSource != null && !this.IsInitializing && !this.DesignMode)
            {
                StartRenderTask();
            }
        }

        /// @exclude
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // History is cleared and the release step runs before the base handler destroys the
            // handle.
            ClearHistory();
            this.ResizeSwapChainBuffers();
            base.OnHandleDestroyed(e);
        }
    }
}
