/*
 * Provides the abstract control the grids build on: built-in named styles, data columns, split
 * views coordinated by viewManager, and binding to an external list or to the internal
 * unboundTable. SetDataSource resolves a CurrencyManager, subscribes to its notifications, and
 * builds or re-attaches columns from property descriptors collected per nesting level. Edits write
 * through those descriptors while pendingCellValues tracks the changed columns, until
 * CommitCurrentEdit or MoveToRowAndCommit ends the row edit. The input overrides handle split
 * dragging, tips and focus, then pass events to the view manager; views call back the Forward
 * methods, whose isForwarding flag makes the overrides raise only the public event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.GaldaTia.Localization;
using C1.Win.GaldaTia.Styles;
using C1.Win.GaldaTia.Util.Xml.Serialization;

namespace C1.Win.GaldaTia.BaseGrid
{
	/// <summary>
	/// This is the base class for all grid controls in GaldaTia.
	/// </summary>
	[System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(FrameSerializer), typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
	[Localizable(true)]
	public abstract class Frame : System.Windows.Forms.Control, System.ComponentModel.ISupportInitialize
	{
		/// <summary>
		/// Set once the disposing branch of Dispose has run, so that branch is not repeated;
		/// OnMouseUp and the PropBag getter also check it.
		/// </summary>
		internal bool isDisposed;
		/// <summary>
		/// When true the grid shows only headers: GetData returns captions for row 0 and DataField
		/// names for the other rows, CursorKind reports two rows, and OnBindingContextChanged does
		/// not rebind.
		/// </summary>
		internal bool showHeadersOnly;
		/// <summary>
		/// Whether the grid already had focus when the last mouse button went down; HasBorderDrawn
		/// returns it.
		/// </summary>
		private bool hadFocusOnMouseDown;
		/// <summary>
		/// Caption band height in pixels, initially MeasureStyleHeight(captionStyle);
		/// UpdateClientArea takes it off the client area only while the caption text is not empty.
		/// </summary>
		internal int captionHeightPx;
		/// <summary>
		/// Row height in pixels; the default is the Normal style font height plus 2, and setting
		/// RowHeight to 0 restores that default.
		/// </summary>
		internal int rowHeightPx;
		private GridStateSnapshot currentPositionSnapshot;
		/// <summary>
		/// Cleared by BeginInit and set at the end of EndInit; OnBindingContextChanged,
		/// OnVisibleChanged, SetDataSource and the PropBag setter behave differently before it is
		/// set.
		/// </summary>
		internal bool isInitialized;
		/// <summary>
		/// Set after initialization once a rebind has happened; SetDataSource raises
		/// DataSourceChanged while it is set, and OnBindingContextChanged rebinds only while it is
		/// clear.
		/// </summary>
		internal bool hasPendingRebind;
		protected internal bool m_serializing;
		/// <summary>
		/// Set by a mouse press without the left button, so the Click and DoubleClick that follow
		/// are ignored; OnMouseDown and OnMouseUp clear it.
		/// </summary>
		internal bool suppressClick;
		/// <summary>
		/// True only while OnMouseDown runs; its finally block resets it.
		/// </summary>
		internal bool inMouseDown;
		internal bool reservedFlagA;
		internal bool hideDataSource;
		internal bool isLoadingProps;
		/// <summary>
		/// Whether focus is inside the grid; OnGotFocus refreshes the current cell only when this
		/// is false, so focus coming back from the grid's own editor does not refresh again.
		/// </summary>
		internal bool hadFocus;
		/// <summary>
		/// Set while an event is re-raised through a Forward method; the input overrides then call
		/// only the base handler, which keeps an event a view forwarded from being dispatched back
		/// to the views.
		/// </summary>
		private bool isForwarding;
		/// <summary>
		/// The built-in styles below are created in initializeStyles; ApplyStyles re-reads them by
		/// name from styleCollection, so afterwards they refer to the instances that collection
		/// holds.
		/// </summary>
		internal Style rowSelectorStyle;
		internal Style columnSelectorStyle;

		/// <summary>
		/// Stores the Normal Cell Style
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Style m_styleNormal;
		internal Style captionStyle;
		internal Style recordSelectorStyle;
		internal Style footerStyle;
		internal Style headingStyle;
		internal Style headingHotStyle;
		internal Style editorStyle;
		internal Style inactiveStyle;
		internal Style selectedStyle;
		internal Style highlightRowStyle;
		internal Style evenRowStyle;
		internal Style oddRowStyle;
		internal Style filterBarStyle;
		internal Style filterWatermarkStyle;
		internal Style groupStyle;
		/// <summary>
		/// Holds the named styles; ApplyStyles looks them up here with string keys such as
		/// "Normal".
		/// </summary>
		internal GridStyleCollection styleCollection;
		internal bool pendingLayout;
		internal bool allowInactiveStyle;
		/// <summary>
		/// Coordinates the split views; most navigation, layout and painting requests go through it
		/// to the active view or to every view.
		/// </summary>
		internal SplitCoordinator viewManager;
		internal bool preserveSplitWidths;
		internal bool preserveSplitHeights;
		/// <summary>
		/// Split views, indexed both by linear position and by [row, column]; colTotal and rowTotal
		/// give the dimensions the divider hit tests walk.
		/// </summary>
		internal SplitCollection splitCollection;
		private bool settingCursor;
		/// <summary>
		/// Idle, ColumnSplit or RowSplit; while it is not Idle a divider drag is running, and mouse
		/// moves and releases move or end the marker instead of reaching the views.
		/// </summary>
		internal ModeKind dragMode;
		/// <summary>
		/// Position of the reversible marker line now on screen; drawing again at this position
		/// erases it, so each move redraws here before drawing at the new point.
		/// </summary>
		private Point splitMarkerPos;
		/// <summary>
		/// Cursor clip rectangle in force before a divider drag, restored when the drag ends.
		/// </summary>
		private Rectangle savedCursorClip;
		/// <summary>
		/// True when the drag started in the drop area (BottomLeftRect or TopRightRect): ending it
		/// inserts a new split instead of moving an existing divider.
		/// </summary>
		private bool splitDropMode;
		/// <summary>
		/// Index of the split before the divider under the mouse, set by IsOnColumnSplit and
		/// IsOnRowSplit and used when the drag ends.
		/// </summary>
		private int resizeSplitIndex;
		internal C1DataColumnCollection columnCollection;
		/// <summary>
		/// The bound object as given; in unbound mode it is unboundTable, which IsBoundMode
		/// compares against.
		/// </summary>
		internal object dataSource;
		/// <summary>
		/// Wrapper over the CurrencyManager taken from the BindingContext; null when the source
		/// could not be bound, which most data methods check first.
		/// </summary>
		internal CurrencyManagerWrapper boundRowSource;
		/// <summary>
		/// The manager's list as IBindingList, kept so its ListChanged handler is removed from the
		/// same list it was added to.
		/// </summary>
		internal IBindingList bindingList;
		internal BindingMemberInfo dataMemberInfo;
		/// <summary>
		/// Set while WriteCellValue writes, so OnItemChanged does not end the cell edit that caused
		/// the notification.
		/// </summary>
		internal bool suppressEditEvents;
		/// <summary>
		/// While true OnListChanged returns at once; SetDataSource and OnItemChanged clear it when
		/// they subscribe.
		/// </summary>
		internal bool suppressListChanged;
		/// <summary>
		/// Child-level item being edited by SetCellValue(path, ...); commits call its
		/// IEditableObject.EndEdit and then clear it.
		/// </summary>
		internal object editingObject;
		protected bool _updating;
		/// <summary>
		/// While set, OnCurrentChanged does not move the views; commits set it so the position
		/// change caused by EndEdit is not handled as navigation.
		/// </summary>
		internal bool suppressRowUpdate;
		/// <summary>
		/// Re-entrancy guard for OnEnter, so a nested Enter raised from base.OnEnter does not
		/// refresh the current cell a second time.
		/// </summary>
		private bool inEnter;
		/// <summary>
		/// Row tracking: with isTracking on, CaptureCurrentRow stores the current item and
		/// RestoreRowPosition finds it again after a sort or commit has moved it.
		/// </summary>
		internal CurrentRowHolder currentRowState;
		internal ColumnEditInfo selectionTracker;
		internal int lastRowIndex;
		/// <summary>
		/// None means the columns follow the data source and are regenerated on rebinding; Modified
		/// means a designed layout is kept and only re-attached to descriptors.
		/// </summary>
		internal LayoutEnum columnLayoutState;
		/// <summary>
		/// Set from the holdFields argument of SetDataBinding; while set, rebinding keeps the
		/// existing columns instead of clearing them.
		/// </summary>
		internal bool layoutDirty;
		internal bool isDeleting;
		internal C1.Data.IC1DataSource lateBoundSource;
		internal SelectedColumnCollection selectedColumns;
		internal SelectedRowCollection selectedRows;
		internal RangeSelectionTracker rowNavigator;
		internal bool reservedFlagB;
		/// <summary>
		/// With useFixedRowPosition set, RowPosition returns fixedRowPosition instead of the
		/// manager's position.
		/// </summary>
		internal bool useFixedRowPosition;
		internal int fixedRowPosition;
		private readonly GridGlyphs glyphs;
		internal bool allowDeleteRows;
		internal bool allowAddNew;
		internal bool emptyRows;
		internal bool allowDrag;
		internal bool editDropDown = true;
		internal bool wrapCellPointer;
		internal bool tabAcrossSplits;
		internal bool scrollTips;
		internal int linesPerRow;
		internal int cellTipsWidth;
		internal bool allSelected;
		internal bool intersectSelection;
		internal bool commitOnHeadClick;
		internal int subRowCount;
		internal bool selectionHandled;
		// Width of new display columns; 0 keeps their built-in width.
		internal int DefDisplayColumnWidth;
		/// <summary>
		/// True from AddNewRec adding a row until that row is committed or cancelled; list
		/// notifications, commits and deletes treat the current row as the add-new row while it is
		/// set.
		/// </summary>
		internal bool isAddingNew;
		/// <summary>
		/// Set when ItemAdded comes from outside the grid's own AddNew; WriteCellValue then does
		/// not call EndEdit on items.
		/// </summary>
		internal bool rowAddedExternally;
		/// <summary>
		/// True while OnBeforeUpdate or OnBeforeInsert runs from a commit or from AddNewRec.
		/// </summary>
		internal bool inBeforeEvent;
		/// <summary>
		/// Marks that MoveToRowAndCommit already raised BeforeUpdate for the new row; its finally
		/// block clears it.
		/// </summary>
		internal bool insertCommitted;
		internal int reservedCount;
		/// <summary>
		/// Immediate mode: CacheCellValue records nothing, so no pending row edit builds up, and
		/// WriteCellValue may end the item's edit itself.
		/// </summary>
		internal bool immediateCommit;
		/// <summary>
		/// The three capability flags are copied from the bound IBindingList in SetDataSource and
		/// are all false when the list is not an IBindingList.
		/// </summary>
		internal bool listAllowsRemove;
		internal bool listAllowsEdit;
		internal bool listAllowsNew;
		internal bool reservedFlagC;
		internal StyledLabel tipLabel;
		internal CellTipEnum cellTips;
		/// <summary>
		/// View under the mouse when hover tracking last restarted; the tip timer asks it for the
		/// hover target.
		/// </summary>
		internal View tipView;
		internal int reservedInt;
		/// <summary>
		/// Top-level control captured on the first tracked move; tips are shown only while it is
		/// the active form.
		/// </summary>
		private Control tipOwner;
		internal ExposeCellModeEnum exposeCellMode;
		internal bool reservedFlagF;
		internal TabActionEnum tabAction;
		internal bool reservedFlagG;
		internal bool reservedFlagH;
		internal Control hostForm;
		internal C1TrueDBDropdown dropDown;
		internal C1.Win.GaldaTia.Design.Blob propertyBlob;
		internal Hashtable hiddenItems;
		/// <summary>
		/// Longest item path RemoveCachedPaths tries when dropping cached child lists.
		/// </summary>
		internal const int MaxPathDepth = 8;
		/// <summary>
		/// Cache of resolved child lists keyed by JoinPath of the row indices leading to them, such
		/// as "3,1"; GetCachedBindingList creates it on first use.
		/// </summary>
		internal Hashtable bindingListCache;
		internal ThemedRenderer rendererHelper;
		/// <summary>
		/// Icon taken from a new ErrorProvider; the row and cell error lookups return empty text
		/// while it is null.
		/// </summary>
		internal Image errorIcon;
		internal DragImageForm tooltipController;
		internal RowDragImage editorOverlay;
		internal DropDownForm dropDownForm;
		/// <summary>
		/// Set after RowColChange is raised, so it is raised at most once until cleared; the key,
		/// click, position and rebinding paths clear it.
		/// </summary>
		private bool rowChangePending;
		/// <summary>
		/// Set around the BindingContext read in SetDataSource and exposed through
		/// IsBindingUpdating; RaiseRowColChange and OnCurrentChanged raise nothing while it is set.
		/// </summary>
		private bool bindingUpdating;
		/// <summary>
		/// True while SetDataSource runs; OnBindingContextChanged ignores context changes then, and
		/// SyncExpressionDataSource reports no change.
		/// </summary>
		private bool settingDataSource;
		/// <summary>
		/// Window rectangle from the last WM_NCCALCSIZE, moved to the origin so right and bottom
		/// are the width and height used to paint the border.
		/// </summary>
		private C1.Util.Win.Win32.RECT nonClientRect;
		/// <summary>
		/// Backing field of InEndInit, true from BeginInit until EndInit starts.
		/// </summary>
		private bool inInit;
		/// <summary>
		/// Set once a tip was shown or hidden for the current mouse position, so the timer does
		/// nothing until the mouse moves again.
		/// </summary>
		private bool tipHandled;
		/// <summary>
		/// True while OnParentVisibleChanged runs, so OnVisibleChanged does not raise RowColChange
		/// for a visibility change inherited from the parent.
		/// </summary>
		private bool inParentVisibleChanged;
		/// <summary>
		/// True while OnCurrentChanged runs; its earlier value is put back on exit, so nested calls
		/// do not clear RowChangePending.
		/// </summary>
		internal bool inPositionChange;
		/// <summary>
		/// List count at the end of the last OnCurrentChanged; zero marks a list that was empty,
		/// which changes the RowColChange arguments used next time.
		/// </summary>
		private int lastRowCount;
		private bool restoringRow;
		/// <summary>
		/// Re-entrancy guard for SortByDescriptions.
		/// </summary>
		private bool applyingSort;
		private VisualStyleSettings visualStyleSettings;
		/// <summary>
		/// Null for the Custom visual style; VisualStyle maps the renderer's type back to an enum
		/// value.
		/// </summary>
		private GridRenderer renderer;
		private object expressionEditorInstance;
		private bool hasExpressionEditor;
		private DataTable calcTable;
		private readonly object syncObject;

		/// <summary>
		/// BorderStyle used by CreateParams and the non-client painting while VisualStyle is
		/// Custom.
		/// </summary>
		internal BorderStyle borderStyleValue = BorderStyle.FixedSingle;
		/// <summary>
		/// Empty means BorderColor reports SystemColors.WindowFrame.
		/// </summary>
		internal Color borderColorValue = Color.Empty;

		/// <summary>
		/// Sets or retrieves the grid's caption text.
		/// </summary>
		internal string caption = String.Empty;

		/// <summary>
		/// Retrieves rectangle in which all internal components of the Grid (Column headings, row cells, scrollbars, etc.) are painted.
		/// </summary>
		internal Rectangle clientArea = Rectangle.Empty;

		/// <summary>
		/// Stores the grid's client rectangle prior to resizing.
		/// </summary>
		internal Rectangle previousClientArea = Rectangle.Empty;
		internal Rectangle layoutArea = Rectangle.Empty;
		/// <summary>
		/// Area of the filter bar, read and written through FilterBarArea.
		/// </summary>
		internal Rectangle filterBarArea = Rectangle.Empty;
		/// <summary>
		/// When true, a descriptor read that throws in GetData adds the property name to
		/// failedProperties, so that cell reads as empty afterwards without retrying.
		/// </summary>
		internal bool logUnboundErrors = true;
		internal bool reservedFlagE = true;
		internal string footerText = String.Empty;
		internal string groupByText = String.Empty;
		/// <summary>
		/// CacheCellValue raises Change only while this is true and then sets it back to true, so
		/// clearing it mutes exactly one Change event.
		/// </summary>
		internal bool notifyChange = true;
		/// <summary>
		/// Style map holding the named styles; its root style carries the right-to-left attribute
		/// and its MeasureWithGraphics backs UseCompatibleTextRendering.
		/// </summary>
		internal StyleContext styleMap = new StyleContext();
		internal C1.Win.GaldaTia.Util.GridLines gridLines = new C1.Win.GaldaTia.Util.GridLines();
		/// <summary>
		/// Holds at most one cursor: the one shown before PushCursor first replaced it.
		/// </summary>
		private Stack cursorStack = new Stack();
		/// <summary>
		/// One list-typed descriptor per nesting level, in level order; ResolveBindingList reads
		/// entry i to get the child list of a row at level i.
		/// </summary>
		private ArrayList relatedDescriptors = new ArrayList();
		/// <summary>
		/// Descriptors whose GetValue threw ArgumentException while resolving a child list;
		/// ResolveBindingList stops at them instead of retrying.
		/// </summary>
		private ArrayList failedDescriptors = new ArrayList();
		/// <summary>
		/// Maps each column changed in the current row to the value recorded when it was first
		/// cached; a non-empty table means the row has uncommitted changes.
		/// </summary>
		internal Hashtable pendingCellValues = new Hashtable();
		internal bool sortEnabled = true;
		private bool filterEnabled = true;
		/// <summary>
		/// Descriptor collection per nesting level: entry 0 holds the top-level item properties and
		/// later entries come from list-typed properties found recursively, at most 11 entries.
		/// </summary>
		internal List<DescriptorLevel> descriptorLevels = new List<DescriptorLevel>();
		/// <summary>
		/// Descriptor collections already turned into columns during one CreateColumns pass, so the
		/// recursion does not enter the same collection twice.
		/// </summary>
		internal ArrayList visitedCollections = new ArrayList();
		internal bool commitOnLeave = true;
		private bool raiseFilterEvents = true;
		/// <summary>
		/// Last filter expression passed to ApplyFilter or ApplyChildFilter; HasFilter compares it
		/// with the empty string.
		/// </summary>
		private string currentFilter = "";
		/// <summary>
		/// Internal table bound by SetDataBinding() for unbound mode; AddRow, AddRows and NewRow
		/// work on it only while the grid is not bound to something else.
		/// </summary>
		internal GridDataTable unboundTable = new GridDataTable();
		private bool scrollTrack = true;
		/// <summary>
		/// MoveNone makes IsInputKey leave the Return key to the form.
		/// </summary>
		internal DirectionAfterEnterEnum directionAfterEnter = DirectionAfterEnterEnum.MoveRight;
		internal int pendingIndex = -1;
		internal bool showRowSelectors = true;
		internal bool allowArrowNavigation = true;
		/// <summary>
		/// Hover timer for cell tips; EndInit starts it only when cell tips are enabled, and each
		/// tick runs OnFocusTimerTick.
		/// </summary>
		internal System.Windows.Forms.Timer focusTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Mouse position at the last tracked move; a tick at the same position means the mouse has
		/// rested.
		/// </summary>
		internal Point lastMousePoint = Point.Empty;
		internal int hoverDelayMs = 500;
		internal bool reservedFlagD = true;
		internal FlatModeEnum flatModeValue = FlatModeEnum.System;
		internal MultiSelectEnum multiSelectMode = MultiSelectEnum.Extended;
		/// <summary>
		/// Records positions; SetDataSource records the new row and column after a rebinding moved
		/// them.
		/// </summary>
		internal PositionRecorder positionRecorder = new PositionRecorder();
		/// <summary>
		/// Images gathered by saveImages from styles and columns, exposed through Images.
		/// </summary>
		internal C1PropImagesCollection imageCollection = new C1PropImagesCollection();
		internal int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
		/// <summary>
		/// Dropdown controls found among the parent's controls by RefreshDropdownList.
		/// </summary>
		internal ArrayList dropdownControls = new ArrayList();
		internal int maxRowCacheSize = 2000;
		/// <summary>
		/// Divider size between splits; ShouldSerializeSplitDividerSize treats this 5 by 5 value as
		/// the default.
		/// </summary>
		internal Size splitDividerSize = new Size(5, 5);
		/// <summary>
		/// Filter of the bound IBindingListView at the last reset; a change from non-empty to empty
		/// clears the column filter caches.
		/// </summary>
		private string lastListFilter = String.Empty;
		/// <summary>
		/// Current column remembered across a rebinding; -1 means not captured, and SetDataSource
		/// then captures it itself.
		/// </summary>
		private int savedColumnIndex = -1;
		/// <summary>
		/// Names of properties whose reads failed; GetData and the error lookups skip them, and
		/// rebinding and resets clear the list.
		/// </summary>
		private List<string> failedProperties = new List<string>();
		/// <summary>
		/// Bound list count after the last handled change, -1 when unknown; an ItemAdded that finds
		/// the count equal to it is ignored.
		/// </summary>
		private int knownRowCount = -1;
		internal bool useColumnStyles = true;
		/// <summary>
		/// Filter bar height set through SetFilterBarHeight; -1 until then.
		/// </summary>
		private int filterBarHeight = -1;

		/// <summary>
		/// When true, SetDataSource does not ask in the designer whether to replace a modified
		/// column layout.
		/// </summary>
		internal static bool suppressDesignPrompt = false;
		/// <summary>
		/// Cursors shared by every grid instance, loaded once by LoadResources while it holds a
		/// lock on this table.
		/// </summary>
		internal static Hashtable cursorCache = new Hashtable();

		/// <summary>
		/// Subclasses create the view type; the constructor uses the parameterless overload for the
		/// first split.
		/// </summary>
		protected internal abstract View CreateView();
		protected internal abstract View CreateView(View other);
		protected abstract void OnBorderColorChanged(EventArgs e);

		/// <summary>
		/// Initializes a new instance of the Frame class.
		/// </summary>
		protected Frame()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			// The style and column collections and the glyph table must exist before
			// initializeStyles and LoadResources use them.
			styleCollection = new GridStyleCollection(this);
			columnCollection = new C1DataColumnCollection(this);
			glyphs = new GridGlyphs(this);
			this.initializeStyles();
			// Needs the styles initializeStyles just created; the caption height is the caption
			// font height plus 4.
			this.captionHeightPx = this.MeasureStyleHeight(captionStyle);
			// Default row height: a 13 pixel Normal font gives 15.
			rowHeightPx = m_styleNormal.Font.Height + 2;
			// LoadResources fills the glyph table; CreateEditorOverlay below copies one of its
			// glyphs, so this order is required.
			this.LoadResources();
			selectedColumns = new SelectedColumnCollection(this);
			selectedRows = new SelectedRowCollection(this);
			rowNavigator = new RangeSelectionTracker(this);
			this.splitCollection = new SplitCollection(this);
			// The first split comes from the subclass's CreateView and becomes the coordinator's
			// initial view.
			viewManager = new SplitCoordinator(this.CreateView(), this);
			this.InitializeLayout();
			tipLabel = new StyledLabel();
			tipLabel.Visible = false;
			// The tip timer is wired here but started only by EndInit.
			focusTimer.Tick += new EventHandler(OnFocusTimerTick);
			focusTimer.Interval = hoverDelayMs;
			tipLabel.MouseDown += new MouseEventHandler(OnTipLabelMouseDown);
			propertyBlob = new C1.Win.GaldaTia.Design.Blob(this);
			// TryCreate leaves rendererHelper null when no themed renderer can be made; later uses
			// check for null.
			ThemedRenderer.TryCreate(this, ref rendererHelper);
			// Only the default error icon is kept, as a bitmap; errorIcon being non-null is what
			// enables the error lookups.
			ErrorProvider errorProvider = new ErrorProvider();
			errorIcon = errorProvider.Icon.ToBitmap();
			// Row tracking starts off, so CaptureCurrentRow does nothing and RestoreRowPosition
			// only sets positions until isTracking is set.
			currentRowState.isTracking = false;
			currentRowState.trackedRow = null;
			tooltipController = new DragImageForm();
			this.CreateEditorOverlay();
			visualStyleSettings = new VisualStyleSettings(this, "VisualStyle");
			_ = BindingContext;
		}

		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The disposing branch runs once; it undoes the subscriptions made by SetDataSource
			// and EndInit and disposes the views and forms the grid owns.
			if (!isDisposed & disposing)
			{
				if (dataSource is BindingSource)
				{
					BindingSource src = (BindingSource)dataSource;
					src.DataSourceChanged -= new EventHandler(OnBindingSourceDataSourceChanged);
					src.DataMemberChanged -= new EventHandler(OnBindingSourceDataMemberChanged);
				}
				if (dataSource is IComponent)
					((IComponent)dataSource).Disposed -= new EventHandler(OnDataSourceDisposed);
				// Removed under the same SupportsChangeNotification condition used when
				// subscribing.
				if (bindingList != null && bindingList.SupportsChangeNotification)
					bindingList.ListChanged -= new ListChangedEventHandler(OnListChanged);
				if (boundRowSource != null)
				{
					// Delegates compare by target and method, so these new delegate instances
					// remove the ones added in SetDataSource.
					boundRowSource.RemovePositionChangedHandler(new EventHandler(OnCurrentChanged));
					boundRowSource.RemoveItemChangedHandler(new ItemChangedEventHandler(OnItemChanged));
				}
				// The tip timer is stopped and unhooked so no tick reaches the disposed control.
				focusTimer.Stop();
				if (cellTips != CellTipEnum.NoCellTips)
					tipLabel.Visible = false;
				focusTimer.Tick -= new EventHandler(OnFocusTimerTick);
				if (rendererHelper != null)
					rendererHelper.ReleaseResources();
				tooltipController.Dispose();
				currentRowState.trackedRow = null;
				if (hostForm != null)
				{
					Form form = hostForm as Form;
					if (form != null)
						form.Deactivate -= new EventHandler(OnFormDeactivate);
				}
				// Each split view is disposed by the grid that owns it.
				foreach (View view in splitCollection)
					view.Dispose();
				if (dropDownForm != null)
				{
					dropDownForm.Dispose();
					dropDownForm = null;
				}
				CalcTable?.Dispose();
				(ExpressionEditors as IDisposable)?.Dispose();
				(ExpressionEditorInstance as IDisposable)?.Dispose();
				isDisposed = true;
			}
			// The base control is disposed on every call, repeated ones included.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Snapshot created on first use by OnListChanged on a reset, used to record group
		/// expansion before and after the rows are rebuilt.
		/// </summary>
		internal GridStateSnapshot CurrentPosition
		{
			get
			{
				return currentPositionSnapshot;
			}
			private set
			{
				currentPositionSnapshot = value;
			}
		}

		/// <summary>
		/// Locks the view in the coordinator and captures the mouse so later mouse events go to
		/// that view; ReleaseCapture undoes both. While a view is locked, HandleMouseMoveState does
		/// not show divider cursors.
		/// </summary>
		internal void CaptureView(View view)
		{
			viewManager.LockView(view);
			Capture = true;
		}

		internal void ReleaseCapture()
		{
			viewManager.UnlockView();
			Capture = false;
		}

		/// <summary>
		/// Set by RaiseRowColChange and cleared by the key, click, position and rebinding paths.
		/// </summary>
		internal bool RowChangePending
		{
			get
			{
				return rowChangePending;
			}
			set
			{
				rowChangePending = value;
			}
		}

		internal void RefreshViewState()
		{
			viewManager.UpdateAllViewsLayout();
		}

		internal void EndEditRow()
		{
			viewManager.ActiveView.SaveSelectionState(true);
		}

		internal bool TryCommitEdit()
		{
			return viewManager.ActiveView.ApplySelectionChange(true, true, false);
		}

		/// <summary>
		/// Hook called by the glyph loaders with 1 after loading the expanded glyph and 0 after the
		/// collapsed one; empty here.
		/// </summary>
		internal virtual void SetExpandState(int index)
		{
		}

		internal void LoadExpandedGlyph()
		{
			Assembly myhelper = Assembly.GetExecutingAssembly();
			// GetManifestResourceStream(Type, name) looks the name up under the namespace of the
			// given type, so the bitmap must be embedded beside the GaldaTia type.
			Bitmap bitmap = new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.open.bmp"));
			glyphs.SetDefaultGlyph(GlyphType.Expanded, bitmap);
			// White pixels of the loaded bitmap become transparent.
			bitmap.MakeTransparent(Color.White);
			SetExpandState(1);
		}

		internal void LoadCollapsedGlyph()
		{
			Assembly myhelper = Assembly.GetExecutingAssembly();
			Bitmap bitmap = new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.close.bmp"));
			glyphs.SetDefaultGlyph(GlyphType.Collapsed, bitmap);
			bitmap.MakeTransparent(Color.White);
			SetExpandState(0);
		}

		internal void LoadRowSelectorGlyphs()
		{
			Assembly myhelper = Assembly.GetExecutingAssembly();
			// The row selector's fore colour tints the black pixels of the current-row and
			// modified-row glyphs; right-to-left layouts load a mirrored current-row glyph.
			Color colCellPointer = rowSelectorStyle.ForeColor;
			LoadTintedGlyph(myhelper, IsRightToLeft ? "Resources.STROWSEL_RTL.BMP" : "Resources.STROWSEL.BMP", GlyphType.CurrentRow, colCellPointer);
			LoadTintedGlyph(myhelper, "Resources.STROWMOD.BMP", GlyphType.ModifiedRow, colCellPointer);
		}

		/// <summary>
		/// Loads a glyph, makes white transparent and replaces each pure black pixel with the tint:
		/// with a red tint a black arrow turns red while its white background turns transparent.
		/// </summary>
		private void LoadTintedGlyph(Assembly myhelper, string resourceName, GlyphType type, Color tint)
		{
			Bitmap bitmap = new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), resourceName));
			glyphs.SetDefaultGlyph(type, bitmap);
			bitmap.MakeTransparent(Color.White);
			// Colours are compared by ARGB value because Color equality also compares whether a
			// colour is named, so Color.Black and FromArgb(0, 0, 0) would differ; a black tint
			// skips the pixel loop.
			if (tint.ToArgb() != Color.Black.ToArgb())
			{
				for (int i = 0; i < bitmap.Width; i++)
				{
					for (int j = 0; j < bitmap.Height; j++)
					{
						if (bitmap.GetPixel(i, j).ToArgb() == Color.Black.ToArgb())
							bitmap.SetPixel(i, j, tint);
					}
				}
			}
		}

		internal virtual void LoadResources()
		{
			// The lock on the static cursor table serializes grids that load resources at the same
			// time, so the shared cursors are added only once.
			lock (cursorCache)
			{
				Assembly myhelper = Assembly.GetExecutingAssembly();
				glyphs.SetDefaultGlyph(GlyphType.ModifiedRow, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.STROWMOD.BMP")));
				glyphs.SetDefaultGlyph(GlyphType.AddNewRow, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.STROWNEW.BMP")));
				glyphs.SetDefaultGlyph(GlyphType.CurrentRow, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.STROWSEL.BMP")));
				// Only the first grid to get here fills the shared table; later instances reuse
				// its cursors.
				if (cursorCache.Count == 0)
				{
					cursorCache.Add(EditKind.ColumnMove, new Cursor(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.colmove.cur")));
					cursorCache.Add(EditKind.ColumnSelect, new Cursor(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.colsel.cur")));
					cursorCache.Add(EditKind.RowSelect, new Cursor(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.rowsel.cur")));
					cursorCache.Add(EditKind.ColumnSize, new Cursor(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.colsize.cur")));
					cursorCache.Add(EditKind.ColumnSizeDown, new Cursor(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.colsizedown.cur")));
				}
				glyphs.SetDefaultGlyph(GlyphType.ColInsertLeft, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.insertleft.bmp")));
				glyphs.SetDefaultGlyph(GlyphType.ColInsertUp, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.insertup.bmp")));
				glyphs.SetDefaultGlyph(GlyphType.SortDescending, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.SortDn.bmp")));
				glyphs.SetDefaultGlyph(GlyphType.SortAscending, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.SortUp.bmp")));
				glyphs.SetDefaultGlyph(GlyphType.FilteredColumn, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.FilteredColumn.png")));
				glyphs.SetDefaultGlyph(GlyphType.FilterEditor, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.FilterEditor.png")));
				glyphs.SetDefaultGlyph(GlyphType.ExpressionEditor, new Bitmap(myhelper.GetManifestResourceStream(typeof(GaldaTia), "Resources.ExpressionEditor.png")));

				((Bitmap)glyphs[GlyphType.ModifiedRow]).MakeTransparent(Color.White);
				((Bitmap)glyphs[GlyphType.AddNewRow]).MakeTransparent(Color.White);
				((Bitmap)glyphs[GlyphType.CurrentRow]).MakeTransparent(Color.White);
				((Bitmap)glyphs[GlyphType.ColInsertLeft]).MakeTransparent(Color.White);
				((Bitmap)glyphs[GlyphType.ColInsertUp]).MakeTransparent(Color.White);
				((Bitmap)glyphs[GlyphType.SortDescending]).MakeTransparent(Color.Red);
				((Bitmap)glyphs[GlyphType.SortAscending]).MakeTransparent(Color.Red);
				// The collapse and expand glyphs load last; each loader also calls SetExpandState.
				this.LoadCollapsedGlyph();
				this.LoadExpandedGlyph();
			}
		}

		/// <summary>
		/// Subclass hook the constructor calls once the split coordinator exists; empty here.
		/// </summary>
		internal virtual void InitializeLayout()
		{
		}

		/// <summary>
		/// GaldaTia's default size.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(240, 150);
			}
		}

		/// <summary>
		/// Raises the BindingContextChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			// SetDataSource reads BindingContext itself, so context changes seen while it runs are
			// ignored.
			if (settingDataSource)
				return;
			if (showHeadersOnly)
				return;

			// After initialization the grid rebinds on a context change only while
			// hasPendingRebind is clear; it stays set afterwards, so later changes do not rebind
			// again until it is cleared.
			if (isInitialized && !hasPendingRebind)
			{
				hasPendingRebind = true;
				// Taken before rebinding because SetDataSource may rebuild columns and change the
				// layout state.
				bool hadLayout = columnLayoutState != LayoutEnum.None;
				SetDataSource(dataSource, dataMemberInfo, true);
				// With no designed layout the columns are regenerated from the new manager's
				// properties.
				if (columnLayoutState == LayoutEnum.None && dataSource != null)
					this.RebuildColumns();
				// A layout that existed before keeps its columns; BuildRelations re-attaches their
				// descriptors from the new descriptor levels.
				if (hadLayout)
					this.BuildRelations(0, null, null);
				this.OnPropBagLoaded();
			}
		}

		internal bool InEndInit
		{
			get
			{
				return inInit;
			}
			private set
			{
				inInit = value;
			}
		}

		internal bool IsRightToLeft
		{
			get
			{
				return this.RightToLeft == RightToLeft.Yes;
			}
		}

		internal virtual bool UsesSplitLayout
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the grid is bound to an external data source.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsBoundMode
		{
			get
			{
				// A null source and the internal unbound table both count as unbound.
				return dataSource != (object)unboundTable && dataSource != null;
			}
		}

		internal bool IsUpdating
		{
			get
			{
				return this._updating;
			}
		}

		#region ** ISupportInitialize
		/// <summary>
		/// Signals the control that initialization is starting.
		/// </summary>
		public void BeginInit()
		{
			// Marks the start of initialization; SetDataSource tolerates a failing manager lookup
			// while InEndInit is set, and EndInit does the deferred layout.
			InEndInit = true;
			isInitialized = false;
		}

		/// <summary>
		/// Signals the control that initialization is complete.
		/// </summary>
		public virtual void EndInit()
		{
			// Steps run in this order: hook form deactivation, compute the client area, scale the
			// splits, lay out, raise Init, start the tip timer, resolve column references, and
			// only then mark the grid initialized.
			InEndInit = false;
			// Deactivating the containing form hides the tip and closes editors through
			// OnFormDeactivate.
			Form form = FindForm();
			if (form != null)
			{
				form.Deactivate += new EventHandler(this.OnFormDeactivate);
			}
			this.UpdateClientArea();
			// ResizeSplits scales the splits from the old client area to the new one, which then
			// becomes the reference for the next resize.
			viewManager.ResizeSplits(previousClientArea, clientArea);
			previousClientArea = clientArea;
			this.UpdateLayoutState();
			On_Init(EventArgs.Empty);
			if (cellTips != CellTipEnum.NoCellTips)
				focusTimer.Start();
			this.UpdateColumnLevels();
			// Set last, so code reached during the steps above still sees the grid as not
			// initialized.
			isInitialized = true;
			Invalidate();
		}

		/// <summary>
		/// Overrides Control.InitLayout.
		/// </summary>
		protected override void InitLayout()
		{
			base.InitLayout();
			// In the designer the grid shows two placeholder rows, the same count CursorKind
			// reports in design mode.
			if (this.IsInDesignMode())
				viewManager.SetRowIndex(2);
		}
		#endregion

		internal virtual void CreateEditorOverlay()
		{
			Bitmap bitmap = null;
			// The overlay gets its own copy of the column-insert glyph; a previous overlay is
			// disposed before being replaced.
			bitmap = new Bitmap(glyphs[GlyphType.ColInsertLeft]);
			if (editorOverlay != null)
				editorOverlay.Dispose();
			editorOverlay = new RowDragImage(bitmap, Point.Empty, this);
		}

		internal void UpdateColumnLevels()
		{
			foreach (C1DataColumn dc in columnCollection)
			{
				// Columns resolve references against the top-level control, or against the parent
				// while the grid is not yet on a form.
				dc.ResolveReferences(TopLevelControl == null ? Parent : TopLevelControl);
			}
		}

		private void OnFormDeactivate(object sender, EventArgs e)
		{
			this.HideDropDown();
			viewManager.CloseEditors();
		}

		internal PropertyDescriptor FindPropertyDescriptor(C1DataColumn dc)
		{
			// Only top-level properties are searched, and an exact case-sensitive match wins over
			// a case-insensitive one: with properties "Name" and "name", DataField "name" returns
			// "name"; with only "Name" it returns "Name". Null when no levels were collected or
			// nothing matches.
			if (descriptorLevels.Count > 0)
			{
				PropertyDescriptorCollection pdc = descriptorLevels[0].Descriptors;
				foreach (PropertyDescriptor p in pdc)
					if (string.Compare(dc.dataField, p.Name, false) == 0)
						return p;
				foreach (PropertyDescriptor p in pdc)
					if (string.Compare(dc.dataField, p.Name, true) == 0)
						return p;
			}
			return null;
		}

		/// <summary>
		/// Binds existing columns to the descriptors of descriptorLevels[level] and marks relation
		/// columns; list-typed properties recurse into the next level with the descriptor path
		/// extended.
		/// </summary>
		internal void BuildRelations(int level, DataRelation relation, PropertyDescriptor[] prevpDescs = null)
		{
			if (descriptorLevels.Count == 0)
				return;

			PropertyDescriptorCollection pdc = descriptorLevels[level].Descriptors;
			if (pdc != null)
			{
				foreach (PropertyDescriptor pd in pdc)
				{
					// Arrays implement IList, so byte[] properties would otherwise be taken for
					// child lists.
					if (pd.PropertyType == typeof(byte[]))
						continue;
					if (typeof(IList).IsAssignableFrom(pd.PropertyType))
					{
						// Child descriptors come from the top-level list's ITypedList, asked with
						// the path of list descriptors leading to this child.
						ITypedList tl = boundRowSource.List as ITypedList;
						if (tl != null)
						{
							PropertyDescriptor[] pd2 = AppendDescriptor(pd, prevpDescs);
							if (!tl.GetItemProperties(pd2).Equals(pdc)) // Prevent circular references
							{
								if (!relatedDescriptors.Contains(pd))
									relatedDescriptors.Add(pd);

								// For a DataSet or DataTable source the relation is looked up by
								// the list property's name among the DataSet's relations.
								if (dataSource != null)
								{
									if (typeof(DataSet).IsInstanceOfType(dataSource))
									{
										DataSet ds = dataSource as DataSet;
										if (ds != null)
											relation = ds.Relations[pd.Name];
									}
									else if (typeof(DataTable).IsInstanceOfType(dataSource))
									{
										DataTable dt = dataSource as DataTable;
										if (dt != null)
											relation = dt.DataSet.Relations[pd.Name];
									}
								}

								// Without a relation the first column at this level is flagged as
								// having one and the loop stops; with a relation, each column at
								// this level that is one of its parent columns is marked Parent.
								for (int jj = 0; jj < columnCollection.Count; jj++)
								{
									C1DataColumn c1 = columnCollection[jj];
									if (c1.Level == level)
									{
										if (relation == null)
										{
											c1.Relation = true;
											break;
										}
										for (int i = 0; i < relation.ParentColumns.Length; i++)
										{
											if (c1.DataField == relation.ParentColumns[i].ColumnName)
												c1.RelationState = RelationState.Parent;
										}
									}
								}

								// The relation is passed down so scalar columns at the next level
								// that are its child columns get marked Child.
								if (descriptorLevels.Count > level + 1)
								{
									BuildRelations(level + 1, relation, pd2);
								}
							}
						}
					}
					else
					{
						for (int jj = 0; jj < columnCollection.Count; jj++)
						{
							C1DataColumn c1 = columnCollection[jj];
							// Scalar properties bind to columns of the same level whose DataField
							// matches case-insensitively.
							if (string.Compare(c1.dataField, pd.Name, true) == 0 && level == c1.Level)
							{
								c1.SetDescriptor(pd);
								// At run time rebinding resets the column's sort direction; the
								// designer keeps it.
								if (!DesignMode)
									c1.sortDirection = SortDirEnum.None;

								if (relation != null)
									for (int k = 0; k < relation.ChildColumns.Length; k++)
									{
										if (string.Compare(c1.DataField, relation.ChildColumns[k].ColumnName, true) == 0)
											c1.RelationState = RelationState.Child;
									}
							}
						}
					}
				}
			}
		}

		private void OnFocusTimerTick(object sender, EventArgs e)
		{
			// Runs on each timer tick; does nothing once the current position was handled or while
			// focus is outside the grid.
			if (tipHandled || !ContainsFocus)
				return;

			Point point = Control.MousePosition;
			point = PointToClient(point);

			// With the mouse over the caption band and no view tracked yet, the active view
			// supplies the tip.
			if (caption.Length > 0)
			{
				Rectangle rect = ClientRectangle;
				rect.Height = this.captionHeightPx;
				if (rect.Contains(point) && tipView == null)
				{
					tipView = viewManager.ActiveView;
				}
			}

			if (tipView == null)
				return;

			// A visible tip is hidden once the mouse has moved out of the view it belongs to.
			if (tipLabel.Visible && !point.Equals(lastMousePoint))
			{
				if (!tipView.ClientRect.Contains(point))
				{
					this.HideDropDown();
					return;
				}
			}
			else if (!tipLabel.Visible && point.Equals(lastMousePoint))
			{
				// The mouse rested at the last tracked point with no tip showing: the view looks
				// up the target under the point, unless another form is active.
				if (tipOwner != null && Form.ActiveForm != tipOwner)
					return;
				tipHandled = true;
				tipView.UpdateHoverTarget(point);
				// With cell tips disabled the lookup still runs and the tip label is hidden again
				// at once.
				if (cellTips == CellTipEnum.NoCellTips)
					HideDropDown();
			}
		}

		private void OnTipLabelMouseDown(object sender, MouseEventArgs e)
		{
			// Clicking the tip hides it and gives focus back to the grid.
			this.HideDropDown();
			Focus();
		}

		/// <summary>
		/// Called on each mouse move that is not forwarded; restarts hover tracking at the new
		/// point unless the tip should stay.
		/// </summary>
		private void UpdateTipTracking(Point point)
		{
			if (cellTips != CellTipEnum.NoCellTips)
			{
				// A visible tip stays while the mouse has not moved or while it is over an error
				// indicator.
				if (tipLabel.Visible && point.Equals(lastMousePoint))
					return;

				if (tipLabel.Visible && tipView != null && tipView.IsOverError(point))
					return;

				this.HideDropDown();
				focusTimer.Interval = 1000000;
				lastMousePoint = point;
				// The view under the point is the one asked for a tip once the mouse rests;
				// clearing tipHandled lets the next tick act.
				tipView = viewManager.ViewAtPoint(point);
				if (tipOwner == null)
					tipOwner = TopLevelControl;
				focusTimer.Interval = hoverDelayMs;
				tipHandled = false;
			}
		}

		/// <summary>
		/// Hides the tip label and sets tipHandled, so the timer shows nothing more until the mouse
		/// moves again.
		/// </summary>
		internal void HideDropDown()
		{
			if (cellTips != CellTipEnum.NoCellTips || tipLabel.Visible)
			{
				tipHandled = true;
				tipLabel.Visible = false;
			}
		}

		/// <summary>
		/// Raises the <see cref="Control.VisibleChanged" /> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (isInitialized)
			{
				this.UpdateLayoutState();
			}
			// Becoming visible raises RowColChange with -1, -1, unless a row change is already
			// pending or the change came from the parent's visibility.
			if (this.Visible && !RowChangePending && !inParentVisibleChanged)
			{
				RowColChangeEventArgs ee = new RowColChangeEventArgs(-1, -1);
				this.RaiseRowColChange(ee);
			}
			// With focus inside, the active view's floating editor is updated.
			if (this.ContainsFocus)
				viewManager.ActiveView.UpdateFloatingEditor(false);
		}

		/// <summary>
		/// Raises the <see cref="Control.ParentVisibleChanged" /> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnParentVisibleChanged(EventArgs e)
		{
			// The base handler calls OnVisibleChanged for a visible control, and the flag lets
			// that call tell an inherited change apart; finally clears it even if a handler
			// throws.
			inParentVisibleChanged = true;
			try
			{
				base.OnParentVisibleChanged(e);
			}
			finally
			{
				inParentVisibleChanged = false;
			}
		}

		internal GridStyle GetNamedStyle(string name)
		{
			return styleMap.AddStyleWithoutParent(name);
		}

		/// <summary>
		/// Run after the styles are created and again after ApplyStyles re-reads them, since the
		/// re-read instances come from the collection.
		/// </summary>
		private void MarkBuiltInStyles()
		{
			rowSelectorStyle.isBuiltIn = true;
			columnSelectorStyle.isBuiltIn = true;
			headingHotStyle.isBuiltIn = true;
			m_styleNormal.isBuiltIn = true;
			headingStyle.isBuiltIn = true;
			footerStyle.isBuiltIn = true;
			captionStyle.isBuiltIn = true;
			inactiveStyle.isBuiltIn = true;
			selectedStyle.isBuiltIn = true;
			editorStyle.isBuiltIn = true;
			highlightRowStyle.isBuiltIn = true;
			evenRowStyle.isBuiltIn = true;
			oddRowStyle.isBuiltIn = true;
			recordSelectorStyle.isBuiltIn = true;
			filterBarStyle.isBuiltIn = true;
			filterWatermarkStyle.isBuiltIn = true;
			groupStyle.isBuiltIn = true;
		}

		/// <summary>
		/// Caption changes can change the caption height, even and odd row changes clear cached row
		/// styles, row selector changes re-tint glyphs and the rest repaint; Inactive, Selected,
		/// Editor and HighlightRow get no handler here.
		/// </summary>
		private void AttachStyleHandlers()
		{
			m_styleNormal.Changed += OnNamedStyleChanged;
			headingStyle.Changed += OnNamedStyleChanged;
			captionStyle.Changed += OnCaptionStyleChanged;
			evenRowStyle.Changed += OnRowStyleChanged;
			oddRowStyle.Changed += OnRowStyleChanged;
			recordSelectorStyle.Changed += OnNamedStyleChanged;
			groupStyle.Changed += OnNamedStyleChanged;
			footerStyle.Changed += OnNamedStyleChanged;
			filterBarStyle.Changed += OnNamedStyleChanged;
			filterWatermarkStyle.Changed += OnNamedStyleChanged;
			rowSelectorStyle.Changed += OnRowSelectorStyleChanged;
			columnSelectorStyle.Changed += OnNamedStyleChanged;
			headingHotStyle.Changed += OnNamedStyleChanged;
		}

		/// <summary>
		/// Must mirror AttachStyleHandlers exactly; ApplyStyles detaches before swapping the style
		/// fields so the old instances stop calling into the grid.
		/// </summary>
		private void DetachStyleHandlers()
		{
			m_styleNormal.Changed -= OnNamedStyleChanged;
			headingStyle.Changed -= OnNamedStyleChanged;
			captionStyle.Changed -= OnCaptionStyleChanged;
			evenRowStyle.Changed -= OnRowStyleChanged;
			oddRowStyle.Changed -= OnRowStyleChanged;
			recordSelectorStyle.Changed -= OnNamedStyleChanged;
			groupStyle.Changed -= OnNamedStyleChanged;
			footerStyle.Changed -= OnNamedStyleChanged;
			filterBarStyle.Changed -= OnNamedStyleChanged;
			filterWatermarkStyle.Changed -= OnNamedStyleChanged;
			rowSelectorStyle.Changed -= OnRowSelectorStyleChanged;
			columnSelectorStyle.Changed -= OnNamedStyleChanged;
			headingHotStyle.Changed -= OnNamedStyleChanged;
		}

		/// <summary>
		/// Creates the built-in named styles.
		/// </summary>
		protected virtual void initializeStyles()
		{
			// Builds the style tree: Normal is the root; Heading, Selected, Editor, HighlightRow,
			// EvenRow, OddRow and FilterBar are created under Normal; Footer, Caption, Inactive,
			// RecordSelector, ColumnSelector and HeadingHot under Heading; Group under Caption,
			// RowSelector under RecordSelector, FilterWatermark under FilterBar.
			m_styleNormal = new Style(GetNamedStyle("Normal"), this);
			headingStyle = Style.CreateChildStyle("Heading", m_styleNormal);
			footerStyle = Style.CreateChildStyle("Footer", headingStyle);
			captionStyle = Style.CreateChildStyle("Caption", headingStyle);
			inactiveStyle = Style.CreateChildStyle("Inactive", headingStyle);
			selectedStyle = Style.CreateChildStyle("Selected", m_styleNormal);
			editorStyle = Style.CreateChildStyle("Editor", m_styleNormal);
			highlightRowStyle = Style.CreateChildStyle("HighlightRow", m_styleNormal);
			evenRowStyle = Style.CreateChildStyle("EvenRow", m_styleNormal);
			oddRowStyle = Style.CreateChildStyle("OddRow", m_styleNormal);
			recordSelectorStyle = Style.CreateChildStyle("RecordSelector", headingStyle);
			filterBarStyle = Style.CreateChildStyle("FilterBar", m_styleNormal);
			filterWatermarkStyle = Style.CreateChildStyle("FilterWatermark", filterBarStyle);
			groupStyle = Style.CreateChildStyle("Group", captionStyle);
			rowSelectorStyle = Style.CreateChildStyle("RowSelector", recordSelectorStyle);
			columnSelectorStyle = Style.CreateChildStyle("ColumnSelector", headingStyle);
			headingHotStyle = Style.CreateChildStyle("HeadingHot", headingStyle);

			// Each style is registered under its name so ApplyStyles can find it again with the
			// same key.
			styleCollection.Add(m_styleNormal);
			styleCollection.Add(headingStyle);
			styleCollection.Add(footerStyle);
			styleCollection.Add(captionStyle);
			styleCollection.Add(inactiveStyle);
			styleCollection.Add(selectedStyle);
			styleCollection.Add(editorStyle);
			styleCollection.Add(highlightRowStyle);
			styleCollection.Add(evenRowStyle);
			styleCollection.Add(oddRowStyle);
			styleCollection.Add(recordSelectorStyle);
			styleCollection.Add(filterBarStyle);
			styleCollection.Add(filterWatermarkStyle);
			styleCollection.Add(groupStyle);
			styleCollection.Add(rowSelectorStyle);
			styleCollection.Add(columnSelectorStyle);
			styleCollection.Add(headingHotStyle);
			this.MarkBuiltInStyles();

			captionStyle.HorizontalAlignment = AlignHorzEnum.Center;

			inactiveStyle.BackColor = Color.FromKnownColor(KnownColor.InactiveCaption);
			inactiveStyle.ForeColor = Color.FromKnownColor(KnownColor.InactiveCaptionText);

			// Headings get a flat one-pixel border on the bottom and right only, so adjacent
			// headings share single lines.
			headingStyle.Borders.BorderType = BorderTypeEnum.Flat;
			headingStyle.Borders.Left = 0;
			headingStyle.Borders.Top = 0;
			headingStyle.Borders.Bottom = 1;
			headingStyle.Borders.Right = 1;
			headingStyle.BackColor = SystemColors.Control;
			headingStyle.ForeColor = SystemColors.ControlText;
			headingStyle.VerticalAlignment = AlignVertEnum.Top;
			headingStyle.Wrap = TextWrapping.WrapWithOverflow;

			selectedStyle.BackColor = Color.FromKnownColor(KnownColor.Highlight);
			selectedStyle.ForeColor = Color.FromKnownColor(KnownColor.HighlightText);

			highlightRowStyle.BackColor = Color.FromKnownColor(KnownColor.Highlight);
			highlightRowStyle.ForeColor = Color.FromKnownColor(KnownColor.HighlightText);

			recordSelectorStyle.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center;

			evenRowStyle.BackColor = Color.Aqua;

			groupStyle.VerticalAlignment = AlignVertEnum.Center;
			groupStyle.BackColor = SystemColors.ControlDark;
			groupStyle.Borders.BorderType = BorderTypeEnum.None;

			filterWatermarkStyle.BackColor = SystemColors.Info;
			filterWatermarkStyle.ForeColor = SystemColors.InfoText;

			// Handlers are attached after the defaults above, so setting those defaults does not
			// start repaint or layout work during construction.
			this.AttachStyleHandlers();
		}

		/// <summary>
		/// Re-wires the grid after its style, split and column collections were replaced: handlers
		/// leave the old style objects first and are attached to the instances read back by name.
		/// </summary>
		internal virtual void ApplyStyles()
		{
			this.DetachStyleHandlers();
			splitCollection.frame = this;
			viewManager.Splits = splitCollection;
			// The first split becomes the active view.
			viewManager.SetActiveView(splitCollection[0]);

			styleCollection.AttachFrame(this);
			// A style set without FilterWatermark gets one created under FilterBar with the
			// colours initializeStyles uses.
			if (styleCollection["FilterWatermark"] == null)
			{
				filterBarStyle = styleCollection["FilterBar"];
				filterWatermarkStyle = Style.CreateChildStyle("FilterWatermark", filterBarStyle);
				styleCollection.Add(filterWatermarkStyle);
				filterWatermarkStyle.BackColor = SystemColors.Info;
				filterWatermarkStyle.ForeColor = SystemColors.InfoText;
			}

			// When the style map holds values for these styles, ConditionsEnabled is turned off on
			// them.
			if (styleMap.ContainsStyle("RowSelector") && styleMap.GetStyle("RowSelector").Values.Count > 0)
				styleCollection["RowSelector"].ConditionsEnabled = false;
			if (styleMap.ContainsStyle("ColumnSelector") && styleMap.GetStyle("ColumnSelector").Values.Count > 0)
				styleCollection["ColumnSelector"].ConditionsEnabled = false;
			if (styleMap.ContainsStyle("HeadingHot") && styleMap.GetStyle("HeadingHot").Values.Count > 0)
				styleCollection["HeadingHot"].ConditionsEnabled = false;

			foreach (View view in splitCollection)
				view.AttachFrame(this);

			// The fields are re-read because the collection may now hold other instances than
			// those created in initializeStyles.
			m_styleNormal = styleCollection["Normal"];
			headingStyle = styleCollection["Heading"];
			footerStyle = styleCollection["Footer"];
			captionStyle = styleCollection["Caption"];
			inactiveStyle = styleCollection["Inactive"];
			selectedStyle = styleCollection["Selected"];
			editorStyle = styleCollection["Editor"];
			highlightRowStyle = styleCollection["HighlightRow"];
			evenRowStyle = styleCollection["EvenRow"];
			oddRowStyle = styleCollection["OddRow"];
			recordSelectorStyle = styleCollection["RecordSelector"];
			filterBarStyle = styleCollection["FilterBar"];
			filterWatermarkStyle = styleCollection["FilterWatermark"];
			groupStyle = styleCollection["Group"];
			rowSelectorStyle = styleCollection["RowSelector"];
			columnSelectorStyle = styleCollection["ColumnSelector"];
			headingHotStyle = styleCollection["HeadingHot"];

			this.MarkBuiltInStyles();
			columnCollection.frame = this;

			// Every column gets its owner reference and event handlers again.
			foreach (C1DataColumn dc in columnCollection)
			{
				this.AttachColumn(dc);
			}
			this.AttachStyleHandlers();

			// The root style's right-to-left attribute follows the control's RightToLeft setting.
			styleMap.GetRootStyle().SetAttribute(AttributeFlags.RTL, IsRightToLeft);

			viewManager.ClearEditState();

			Invalidate();
		}

		/// <summary>
		/// Sets the owner and hooks the column's change events; a column shown as a combo box or
		/// sorted combo box also gets its filter dropdown turned on.
		/// </summary>
		internal void AttachColumn(C1DataColumn c1)
		{
			c1.frame = this;

			c1.ColumnChanged += OnColumnChanged;
			c1.ExpressionModified += OnColumnLayoutChanged;
			c1.FooterExpressionModified += OnColumnValueChanged;

			if (!c1.IsFilterDropdownShown)
			{
				if (c1.ValueItems.Presentation == PresentationEnum.ComboBox || c1.ValueItems.Presentation == PresentationEnum.SortedComboBox)
					c1.SetFilterDropdownVisible(true);
			}
		}

		/// <summary>
		/// Removes the handlers AttachColumn added and turns the filter dropdown off if it was on.
		/// </summary>
		internal void DetachColumn(C1DataColumn c1)
		{
			c1.ColumnChanged -= OnColumnChanged;
			c1.ExpressionModified -= OnColumnLayoutChanged;
			c1.FooterExpressionModified -= OnColumnValueChanged;
			if (c1.IsFilterDropdownShown)
			{
				c1.SetFilterDropdownVisible(false);
			}
		}

		internal void UpdateLayout()
		{
			Rectangle rectangle = ClientRectangle;
			// The designer path skips the size check, so layout happens there even at zero size.
			if (DesignMode)
			{
				UpdateClientArea();
				// On the first layout the active view gets the whole client area before the splits
				// are scaled.
				if (previousClientArea.IsEmpty)
					viewManager.ActiveView.ClientRect = clientArea;

				viewManager.ResizeSplits(this.previousClientArea, this.clientArea);
				this.previousClientArea = this.clientArea;
				this.UpdateLayoutState();
				Invalidate();
				return;
			}

			// At run time a zero or negative size leaves the layout as it was.
			if (rectangle.Width <= 0 || rectangle.Height <= 0)
				return;

			UpdateClientArea();
			if (previousClientArea.IsEmpty)
				viewManager.ActiveView.ClientRect = clientArea;

			viewManager.ResizeSplits(this.previousClientArea, this.clientArea);
			this.previousClientArea = this.clientArea;
			this.UpdateLayoutState();
			Invalidate();
		}

		/// <summary>
		/// Returns the rectangle in which the caption is painted.
		/// </summary>
		internal Rectangle CaptionArea
		{
			get
			{
				// Full width of the client rectangle, with zero height when there is no caption
				// text.
				Rectangle rect = ClientRectangle;
				rect.Height = 0;
				if (caption.Length > 0)
					rect.Height = this.captionHeightPx;
				return rect;
			}
		}

		internal Rectangle ClientArea
		{
			get
			{
				return this.clientArea;
			}
		}

		internal virtual void UpdateClientArea()
		{
			// The caption band comes off the top: a 240 by 150 client with a 17 pixel caption
			// gives an area starting at y 17 with height 133.
			clientArea = ClientRectangle;
			if (caption.Length > 0)
			{
				clientArea.Y += this.captionHeightPx;
				clientArea.Height -= this.captionHeightPx;
			}
		}

		internal void UpdateLayoutState()
		{
			// Skips the work while the control has no visible size.
			if (ClientRectangle.Height <= 0 || ClientRectangle.Width <= 0)
				return;

			this.UpdateClientArea();
			viewManager.ClearEditState();
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// A size change re-runs the layout and moves the active editor to match.
			this.RefreshEditorPosition();
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// A late-bound data source is told about the resize as it is about a scroll.
			if (lateBoundSource != null)
				lateBoundSource.BoundControlScrolled();
		}

		/// <summary>
		/// Raises the BackColorChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
		}

		/// <summary>
		/// Raises the RightToLeftChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);
			// The edit ends first, the root style takes the new direction and the handle is
			// recreated so CreateParams applies the right-to-left window styles; the row selector
			// glyphs are then reloaded for the new direction.
			viewManager.ActiveView.ExitEdit();
			styleMap.GetRootStyle().SetAttribute(AttributeFlags.RTL, IsRightToLeft);
			this.RefreshEditorPosition();
			RecreateHandle();
			ApplyRightToLeft();
		}

		private void ApplyRightToLeft()
		{
			this.LoadRowSelectorGlyphs();
		}

		/// <summary>
		/// Raises the FontChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The Normal style takes the control font.
			m_styleNormal.Font = this.Font;
			this.RefreshEditorPosition();
			Invalidate();
		}

		/// <summary>
		/// Ends the pending row edit when focus leaves: OnLeave calls it when CausesValidation is
		/// off, OnValidating otherwise.
		/// </summary>
		private void CommitPendingEdits()
		{
			bool bindSuccess = true;
			// Clearing hadFocus makes the next GotFocus refresh the current cell.
			hadFocus = false;
			if (commitOnLeave)
			{
				bindSuccess = this.CommitCurrentEdit(false);
			}
			// Views are refreshed unless the commit failed; with commitOnLeave off they are
			// refreshed without a commit.
			if (bindSuccess)
				viewManager.RefreshAllViews();
		}

		/// <summary>
		/// Raises the Leave event.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			// With validation on, OnValidating commits instead, so the edit is not committed
			// twice.
			if (!this.CausesValidation)
				this.CommitPendingEdits();
			base.OnLeave(e);
			Invalidate();
		}

		/// <summary>
		/// Raises the Validating event.
		/// </summary>
		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);
			// A cancelled validation leaves the pending edits in place.
			if (!e.Cancel)
				this.CommitPendingEdits();
			hadFocus = this.Focused;
		}

		/// <summary>
		/// Raises the LostFocus event.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			// LostFocus is raised only once focus has left the grid and its child editors as well.
			if (!this.ContainsFocus)
				base.OnLostFocus(e);
			this.HideDropDown();
			lastMousePoint = Point.Empty;
			viewManager.RecalculateAllViews();
			hadFocus = this.ContainsFocus;
		}

		/// <summary>
		/// Raises the GotFocus event.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// The current cell is refreshed only when focus arrives from outside the grid.
			if (!hadFocus)
			{
				viewManager.ActiveView.RefreshCurrentCell3();
			}
			hadFocus = true;
		}

		/// <summary>
		/// Raises the Enter event.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			// A nested Enter during base.OnEnter does nothing; the flag is cleared on the way out
			// in both cases.
			if (!this.inEnter)
			{
				this.inEnter = true;
				hadFocus = true;
				base.OnEnter(e);
				viewManager.ActiveView.RefreshCurrentCell3();
				Invalidate();
			}
			this.inEnter = false;
		}

		/// <summary>
		/// Finds the control that should receive focus after the grid in tab order, skipping the
		/// grid and its own children; returns null when the search comes back round to the grid.
		/// </summary>
		internal Control FindNextControl(bool forward)
		{
			Form form = this.FindForm();
			Control start = this;
			Control current = start;
			Control child;
			bool found = false;
			Control container = this.Parent;

			// Walks each container's tab order from the grid outwards; when a container runs out
			// of candidates the search moves up one level, continuing after that container.
			while (container != form && !found)
			{
				do
				{
					current = container.GetNextControl(current, forward);
					if (current == start || current == null || (current != this && current.Parent != this && current.TabStop && current.Enabled && current.Visible))
						found = true;
				}
				while (!found);

				if (current == null)
				{
					start = container;
					current = start;
					container = container.Parent;
					found = false;
				}
			}

			// Nothing found below the form: the form's tab order is searched from its active
			// control.
			if (container == form && !found)
			{
				start = form.ActiveControl;
				current = start;
			}

			while (!found)
			{
				current = form.GetNextControl(current, forward);
				if (current == start || (current != this && current != null && current.TabStop && current.Enabled && current.Visible))
					found = true;

				// Moving backwards onto a container with several children, the search tries to
				// descend into it and pick a child instead of the container.
				if (found && !forward && current != start && current.Controls.Count > 1)
				{
					for (; current.Controls.Count > 1; current = child)
					{
						found = false;
						child = current;
						do
						{
							child = current.GetNextControl(child, forward);
							if (child == null || (child != null && child.TabStop && child.Enabled && child.Visible))
								found = true;
						}
						while (!found);
						if (child == null)
							break;
					}
				}
			}

			// Back at the starting control: a start other than the grid is searched for an
			// eligible child, while the grid itself yields null.
			if (current == start)
			{
				if (current != this)
				{
					found = false;
					child = current;
					do
					{
						child = current.GetNextControl(child, forward);
						if (child == null || (child != this && child != null && child.TabStop && child.Enabled && child.Visible))
							found = true;
					}
					while (!found);
					current = child;
				}
				else
					current = null;
			}
			return current;
		}

		/// <summary>
		/// Decides what IsInputKey returns for Tab: false for ControlNavigation, so the form moves
		/// focus; for ColumnNavigation, false only when the current column is an edge column and no
		/// further navigable split exists; true otherwise.
		/// </summary>
		internal bool CanTabOut(bool forward)
		{
			bool pagingRequested = true;
			switch (tabAction)
			{
				case TabActionEnum.ControlNavigation:
					pagingRequested = false;
					break;
				case TabActionEnum.ColumnNavigation:
					if (forward)
					{
						if (viewManager.ActiveView.CurrentColumn == viewManager.ActiveView.FindFirstVisibleColumn(0) && viewManager.FindPreviousNavigableView(viewManager.ActiveView) == null)
							pagingRequested = false;
					}
					else if (viewManager.ActiveView.CurrentColumn == viewManager.ActiveView.FindPrevVisibleColumn(viewManager.ActiveView.ColumnCount - 1) && viewManager.FindNextNavigableView(viewManager.ActiveView) == null)
					{
						pagingRequested = false;
					}
					break;
			}
			return pagingRequested;
		}

		/// <summary>
		/// Determines whether the specified character is an input character that the control recognizes.
		/// </summary>
		/// <param name="charCode">The character to test.</param>
		/// <returns>true if the character should be sent directly to the control and not preprocessed; otherwise, false.</returns>
		protected override bool IsInputChar(char charCode)
		{
			// Every character goes to the grid instead of being preprocessed by the form.
			return true;
		}

		/// <summary>
		/// Determines whether the specified key is a regular input key.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			// Any key first hides the cell tip.
			this.HideDropDown();
			bool flag1 = false;
			bool sh = (keyData & Keys.Shift) != 0;
			// Modifiers are stripped so Shift+Tab or Ctrl+Down match the plain key cases; the
			// Shift state is kept separately for Tab.
			keyData &= ~(Keys.Shift | Keys.Control | Keys.Alt);
			switch (keyData)
			{
				case Keys.Down:
					// Arrow keys belong to the grid only while arrow navigation is allowed;
					// PageUp, PageDown and F2 always do.
					flag1 = allowArrowNavigation;
					break;
				case Keys.Next:
					flag1 = true;
					break;
				case Keys.Up:
					flag1 = allowArrowNavigation;
					break;
				case Keys.Prior:
					flag1 = true;
					break;
				case Keys.Right:
					flag1 = allowArrowNavigation;
					break;
				case Keys.Left:
					flag1 = allowArrowNavigation;
					break;
				case Keys.F2:
					return true;
				case Keys.Tab:
					flag1 = this.CanTabOut(sh);
					break;
				case Keys.Return:
					// Return stays with the grid while Enter moves the current cell somewhere.
					flag1 = (this.directionAfterEnter != DirectionAfterEnterEnum.MoveNone);
					break;
				default:
					flag1 = base.IsInputKey(keyData);
					break;
			}
			return flag1;
		}

		/// <summary>
		/// Raises the KeyDown event.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// A key a KeyDown handler already handled, or one a view forwarded back, is not sent
			// to the views again; RowChangePending is cleared so navigation from this key can
			// raise RowColChange.
			if (!this.isForwarding && !e.Handled)
			{
				RowChangePending = false;
				viewManager.ForwardKeyDown(e);
			}
		}

		/// <summary>
		/// Raises the grid's KeyDown for a key a view processed; the flag stops OnKeyDown from
		/// sending it back to the views, and WndProc also clears it after each message.
		/// </summary>
		internal void ForwardKeyDown(KeyEventArgs e)
		{
			this.isForwarding = true;
			OnKeyDown(e);
			this.isForwarding = false;
		}

		/// <summary>
		/// Raises the KeyPress event.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!isForwarding && !e.Handled)
			{
				viewManager.ForwardKeyPress(e);
			}
		}

		internal void ForwardKeyPress(KeyPressEventArgs e)
		{
			this.isForwarding = true;
			this.OnKeyPress(e);
			this.isForwarding = false;
		}

		/// <summary>
		/// Raises the KeyUp event.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (!isForwarding && !e.Handled)
			{
				viewManager.ForwardKeyUp(e);
			}
		}

		internal void ForwardKeyUp(KeyEventArgs e)
		{
			this.isForwarding = true;
			OnKeyUp(e);
			this.isForwarding = false;
		}

		internal void RefreshEditorPosition()
		{
			this.UpdateLayout();
			viewManager.ActiveView.RepositionEditor();
		}

		internal void ForwardClick()
		{
			this.isForwarding = true;
			OnClick(EventArgs.Empty);
			this.isForwarding = false;
		}

		internal void ForwardDoubleClick()
		{
			this.isForwarding = true;
			OnDoubleClick(EventArgs.Empty);
			this.isForwarding = false;
		}

		internal void ForwardMouseMove(MouseEventArgs e)
		{
			this.isForwarding = true;
			OnMouseMove(e);
			this.isForwarding = false;
		}

		internal void ForwardMouseDown(MouseEventArgs e)
		{
			this.isForwarding = true;
			OnMouseDown(e);
			this.isForwarding = false;
		}

		internal void ForwardMouseUp(MouseEventArgs e)
		{
			this.isForwarding = true;
			OnMouseUp(e);
			this.isForwarding = false;
		}

		internal void ForwardMouseWheel(MouseEventArgs e)
		{
			this.isForwarding = true;
			OnMouseWheel(e);
			this.isForwarding = false;
		}

		/// <summary>
		/// Unlike the other Forward methods this leaves isForwarding clear, so the wheel event
		/// takes the full OnMouseWheel path, including dispatch to the view manager.
		/// </summary>
		internal void ForwardMouseWheelRaw(MouseEventArgs e)
		{
			this.OnMouseWheel(e);
		}

		/// <summary>
		/// Raises the QueryContinueDrag event.
		/// </summary>
		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			// When a drag is dropped or cancelled, every view abandons its mouse selection.
			if (e.Action != DragAction.Continue)
			{
				foreach (View view in splitCollection)
					view.CancelMouseSelection();
			}
			base.OnQueryContinueDrag(e);
		}

		/// <summary>
		/// Processes Windows messages.
		/// </summary>
		/// <param name="m">The Windows Message to process.</param>
		protected override void WndProc(ref Message m)
		{
			int msg = m.Msg;
			switch (msg)
			{
				case 0x031A: // WM_THEMECHANGED
					// A theme change rebuilds the themed renderer helper where themes are
					// supported.
					if (ThemedRenderer.IsSupported)
						this.RefreshRendererSet();
					break;
				case 8: // WM_KILLFOCUS
					IntPtr num1 = m.WParam;
					// For floating editor, prevent focus from being killed by a mouse click
					if (viewManager.ActiveView != null && viewManager.ActiveView.IsEditing && viewManager.ActiveView.Marquee == MarqueeEnum.FloatingEditor && num1 == viewManager.ActiveView.ActiveEditor.HostControl.Handle)
					{
						m.Result = IntPtr.Zero;
					}
					break;
				case 646:
					isForwarding = true;
					break;
				case 131: // WM_NCCALCSIZE
					// The RECT in LParam is moved to the origin: left 100, top 50, right 340,
					// bottom 200 becomes 0, 0, 240, 150, so right and bottom give the window size.
					nonClientRect = (C1.Util.Win.Win32.RECT)m.GetLParam(typeof(C1.Util.Win.Win32.RECT));
					nonClientRect.Offset(-nonClientRect.left, -nonClientRect.top);
					break;
				case 133: // WM_NCPAINT
					// When the grid painted the border itself, the base is skipped so the default
					// frame is not drawn over it.
					if (PaintNonClientBorder(ref m))
						return;
					break;
			}
			base.WndProc(ref m);
			// Cleared after every message, which also resets any flag a Forward method left set.
			isForwarding = false;
		}

		private bool PaintNonClientBorder(ref Message m)
		{
			// With no border, false lets the default processing run.
			if (BorderStyle == BorderStyle.None)
				return false;

			// Covers the whole window, using the size saved from WM_NCCALCSIZE.
			Rectangle rectangle = new Rectangle(0, 0, this.nonClientRect.right, this.nonClientRect.bottom);
			IntPtr hdc = IntPtr.Zero;
			// Where the window API is missing (Mono off Windows) there is no window DC either.
			try
			{
				hdc = C1.Util.Win.Win32.GetWindowDC(m.HWnd);
			}
			catch (EntryPointNotFoundException)
			{
			}
			bool success = false;
			if (hdc != IntPtr.Zero)
			{
				using (Graphics graphics = Graphics.FromHdc(hdc))
				{
					// Custom style draws with the grid's own BorderStyle and BorderColor; any
					// other visual style implies a renderer of a known type, which draws its own
					// border.
					if (this.VisualStyle == VisualStyle.Custom)
						success = GridRenderer.DrawBorder(graphics, rectangle, BorderStyle, BorderColor);
					else
						success = Renderer.DrawBorder(graphics, rectangle);
				}
				// The message is marked handled whenever a DC was obtained; the return value alone
				// decides whether WndProc also runs the default painting.
				m.Result = new IntPtr(1);
				// The Graphics object is disposed before the DC it wraps is released.
				C1.Util.Win.Win32.ReleaseDC(m.HWnd, hdc);
			}
			return success;
		}

		/// <summary>
		/// Collects the images used by the grid styles and columns.
		/// </summary>
		protected internal void saveImages()
		{
			// Rebuilds imageCollection from scratch: the add-new glyph, images set locally on
			// named styles (inherited ones are skipped), column button pictures and images used as
			// value item display values.
			imageCollection.Clear();
			imageCollection.Add(glyphs[GlyphType.AddNewRow]);
			IDictionaryEnumerator ide = styleMap.NamedStyles.GetEnumerator();

			while (ide.MoveNext())
			{
				GridStyle style = ide.Value as GridStyle;
				if (style != null)
				{
					Image image = null;
					if (style.HasLocalAttribute(AttributeFlags.ForegroundImage))
					{
						image = (Image)style.GetAttribute(AttributeFlags.ForegroundImage);
						imageCollection.Add(image);
					}

					if (style.HasLocalAttribute(AttributeFlags.BackgroundImage))
					{
						image = (Image)style.GetAttribute(AttributeFlags.BackgroundImage);
						imageCollection.Add(image);
					}
				}
			}

			int n = columnCollection.Count;
			for (int i = 0; i < n; i++)
			{
				C1DataColumn dbc = columnCollection[i];

				if (dbc.ButtonPicture != null)
					imageCollection.Add(dbc.ButtonPicture);

				if (dbc.FilterButtonPicture != null)
					imageCollection.Add(dbc.FilterButtonPicture);

				if (dbc.ValueItems.Values.Count > 0)
				{
					foreach (ValueItem vi in dbc.ValueItems.Values)
					{
						Image image = vi.DisplayValue as Image;
						if (image != null)
							imageCollection.Add(image);
					}
				}
			}
		}

		/// <summary>
		/// Recurses into every control that is not a dropdown; a dropdown is collected without
		/// looking inside it.
		/// </summary>
		private void CollectDropdowns(ControlCollection controlCollection)
		{
			foreach (Control c in controlCollection)
			{
				C1TrueDBDropdown dd = c as C1TrueDBDropdown;
				if (dd != null)
					dropdownControls.Add(dd);
				else
					this.CollectDropdowns(c.Controls);
			}
		}

		/// <summary>
		/// Searches the grid's siblings and their descendants, starting from the parent's controls.
		/// </summary>
		internal void RefreshDropdownList()
		{
			dropdownControls.Clear();
			Control parent = Parent;
			if (parent != null)
				CollectDropdowns(parent.Controls);
		}

		/// <summary>
		/// Draws a full-height reversible line in screen coordinates at the point's x and stores
		/// the point; drawing the same line again erases it.
		/// </summary>
		private void DrawVerticalSplitMarker(Point clickPoint)
		{
			Point p1 = clickPoint;
			p1.Y = ClientRectangle.Top;
			splitMarkerPos = p1;
			Point p2 = clickPoint;
			p2.Y = ClientRectangle.Bottom;
			p1 = PointToScreen(p1);
			p2 = PointToScreen(p2);
			ControlPaint.DrawReversibleLine(p1, p2, Color.Black);
		}

		private void BeginVerticalSplitDrag(Point clickPoint, bool canDropDragSplit)
		{
			// The drag starts only if the active edit can end; a plain divider drag also needs
			// more than one split.
			if (!viewManager.ActiveView.ExitEdit())
				return;

			if (!canDropDragSplit && splitCollection.Count == 1)
				return;

			splitDropMode = canDropDragSplit;
			// The cursor clip is saved here and restored by EndVerticalSplitDrag.
			savedCursorClip = Cursor.Clip;
			dragMode = ModeKind.ColumnSplit;
			this.splitMarkerPos = clickPoint;

			Rectangle rect = ClientRectangle;
			int first = IsRightToLeft ? (splitCollection.Count - 1) : 0;
			int last = IsRightToLeft ? resizeSplitIndex - 1 : resizeSplitIndex + 1;
			// In drop mode the cursor may range over the first split's width; otherwise it is kept
			// between the resized split's left edge plus its MinWidth and its neighbour's right
			// edge. For left 0, MinWidth 20 and a neighbour ending at 245, x stays within 20 to
			// 244.
			if (canDropDragSplit)
			{
				rect.Width = splitCollection[0, first].ClientRect.Width;
			}
			else // non-drop, live drag
			{
				rect.X = splitCollection[0, resizeSplitIndex].ClientRect.Left + splitCollection[0, resizeSplitIndex].MinWidth;
				rect.Width = splitCollection[0, last].ClientRect.Right - rect.X;
			}

			// Cursor.Clip takes screen coordinates.
			rect = RectangleToScreen(rect);
			Cursor.Clip = rect;
			DrawVerticalSplitMarker(splitMarkerPos);
		}

		private void MoveVerticalSplitMarker(Point clickPoint)
		{
			// erase the current marker, then draw the new one
			DrawVerticalSplitMarker(splitMarkerPos);
			DrawVerticalSplitMarker(clickPoint);
		}

		/// <summary>
		/// Re-lays out the splits.
		/// </summary>
		protected internal virtual void reinitViews()
		{
			// Lays the splits out over the client area and clears cached edit state.
			viewManager.LayoutSplits(clientArea);
			viewManager.ClearEditState();
			Invalidate();
		}

		private void EndVerticalSplitDrag()
		{
			// The marker is erased and the clip restored before the checks, so an abandoned drag
			// still cleans up.
			DrawVerticalSplitMarker(splitMarkerPos);
			Cursor.Clip = savedCursorClip;
			dragMode = ModeKind.Idle;

			View leftSplit = splitCollection[0, resizeSplitIndex];
			int leftWidth = splitMarkerPos.X - leftSplit.ClientRect.Left;
			int rightWidth = 0;
			// Each side must keep at least two scrollbar widths: 34 pixels with a 17 pixel
			// scrollbar.
			int minWidth = SystemInformation.VerticalScrollBarWidth * 2;
			int next = IsRightToLeft ? resizeSplitIndex - 1 : resizeSplitIndex + 1;
			// Drop mode cuts the split in two at the marker if both parts keep the minimum width;
			// otherwise nothing changes.
			if (splitDropMode)
			{
				rightWidth = leftSplit.ClientRect.Width;
				if (leftWidth < minWidth || (rightWidth - leftWidth) < minWidth)
					return;

				viewManager.InsertSplitColumn(resizeSplitIndex);
			}
			else
			{
				// For a divider drag the two neighbours share rightWidth: a left side under 2
				// pixels collapses to 0, a remainder under 2 pixels gives everything to the left,
				// and any other part below the minimum cancels the change.
				rightWidth = splitCollection[0, next].ClientRect.Right - leftSplit.ClientRect.Left;
				if (leftWidth < 2)
					leftWidth = 0;
				else
				{
					if (leftWidth < minWidth)
						return;
					if ((rightWidth - leftWidth) < 2)
						leftWidth = rightWidth;
					else if ((rightWidth - leftWidth) < minWidth)
						return;
				}
			}

			// Merging everything into the left split is refused while the neighbour has a non-zero
			// MinWidth.
			if (leftWidth == rightWidth && splitCollection[0, next].MinWidth != 0)
				return;

			// Widths leave room for the divider: with a 5 pixel divider, neighbours spanning 300
			// and the marker at 150, the left split gets 148 and the right 300 - 150 - 3 = 147,
			// and 148 + 147 + 5 = 300.
			int newSplitBorderWidth = this.SplitDividerSize.Width - 2;
			if (leftWidth == 0)
				newSplitBorderWidth = 0;

			viewManager.SetSplitWidth(resizeSplitIndex, leftWidth - 2);
			viewManager.SetSplitWidth(next, rightWidth - leftWidth - newSplitBorderWidth);

			// A zero width removes the left split; a full width removes the neighbour once the
			// left split has taken all of it.
			if (leftWidth == 0)
				viewManager.RemoveSplitColumn(resizeSplitIndex);
			else if (leftWidth == rightWidth)
			{
				viewManager.SetSplitWidth(resizeSplitIndex, leftWidth);
				viewManager.RemoveSplitColumn(next);
			}

			// The per-view split flags are cleared and the edge flags taken from the preserve
			// settings before laying out again.
			foreach (View view in splitCollection)
			{
				view.HasHorizontalSplit = false;
				view.HasVerticalSplit = false;
			}
			viewManager.RightEdgeFlag = preserveSplitWidths;
			viewManager.BottomEdgeFlag = preserveSplitHeights;
			reinitViews();
		}

		private void DrawHorizontalSplitMarker(Point clickPoint)
		{
			// Same as the vertical marker, with a full-width line at the point's y.
			Point p1 = clickPoint;
			p1.X = ClientRectangle.Left;
			splitMarkerPos = p1;
			Point p2 = clickPoint;
			p2.X = ClientRectangle.Right;
			p1 = PointToScreen(p1);
			p2 = PointToScreen(p2);
			ControlPaint.DrawReversibleLine(p1, p2, Color.Black);
		}

		private void BeginHorizontalSplitDrag(Point clickPoint, bool b_Drop)
		{
			if (!viewManager.ActiveView.ExitEdit())
				return;

			if (!b_Drop && splitCollection.Count == 1)
				return;

			splitDropMode = b_Drop;
			savedCursorClip = Cursor.Clip;
			dragMode = ModeKind.RowSplit;
			splitMarkerPos = clickPoint;

			Rectangle rect = clientArea;

			// Drop mode keeps the cursor within the first split's height. When two splits are
			// together smaller than their minimum heights, the cursor is pinned to one line midway
			// between them; otherwise it ranges from the upper split's top plus MinHeight to the
			// lower split's bottom minus its MinHeight. With top 20, bottom 300 and minima 30, y
			// stays within 50 to 269.
			if (b_Drop)
			{
				rect.Height = splitCollection[0, 0].ClientRect.Height;
			}
			else if (splitCollection[resizeSplitIndex, 0].ClientRect.Height + splitCollection[resizeSplitIndex + 1, 0].ClientRect.Height < (splitCollection[resizeSplitIndex, 0].MinHeight + splitCollection[resizeSplitIndex + 1, 0].MinHeight))
			{
				rect.Height = Math.Min(rect.Height, 1);
				rect.Y = (splitCollection[resizeSplitIndex, 0].ClientRect.Bottom + splitCollection[resizeSplitIndex + 1, 0].ClientRect.Top) / 2;
			}
			else
			{
				rect.Y = splitCollection[resizeSplitIndex, 0].ClientRect.Top + splitCollection[resizeSplitIndex, 0].MinHeight;
				rect.Height = splitCollection[resizeSplitIndex + 1, 0].ClientRect.Bottom - rect.Y - splitCollection[resizeSplitIndex + 1, 0].MinHeight;
			}

			rect = RectangleToScreen(rect);
			Cursor.Clip = rect;
			DrawHorizontalSplitMarker(splitMarkerPos);
		}

		private void MoveHorizontalSplitMarker(Point clickPoint)
		{
			// erase the current marker, then draw the new one
			DrawHorizontalSplitMarker(splitMarkerPos);
			DrawHorizontalSplitMarker(clickPoint);
		}

		internal void ResizeRowSplit(int splitIndex, int clickOffs)
		{
			View topSplit = splitCollection[splitIndex, 0];
			// next points to the split below; for the last row in a divider drag it points to the
			// one above.
			int next = 1;
			if (splitIndex + 1 == splitCollection.RowCount && !splitDropMode)
				next = -1;
			int dragOffsetFromClick = clickOffs;
			int topSplitHeight = 0;
			// Each part must keep at least one row height.
			int minBottomHeight = rowHeightPx;
			if (splitDropMode)
			{
				topSplitHeight = topSplit.ClientRect.Height;
				if (dragOffsetFromClick < minBottomHeight || (topSplitHeight - dragOffsetFromClick) < minBottomHeight)
					return;

				viewManager.InsertSplitRow(splitIndex);
			}
			else
			{
				topSplitHeight = splitCollection[splitIndex + next, 0].ClientRect.Bottom - topSplit.ClientRect.Top;
				if (next < 0)
				{
					topSplitHeight = topSplit.ClientRect.Bottom - splitCollection[splitIndex + next, 0].ClientRect.Top;
				}
				// As for columns, a top part under 2 pixels collapses and removes that split, a
				// remainder under 2 pixels merges into it, and other parts below the minimum
				// cancel.
				if (dragOffsetFromClick < 2)
					dragOffsetFromClick = 0;
				else
				{
					if (dragOffsetFromClick < minBottomHeight)
						return;
					if ((topSplitHeight - dragOffsetFromClick) < 2)
						dragOffsetFromClick = topSplitHeight;
					else if ((topSplitHeight - dragOffsetFromClick) < minBottomHeight)
						return;
				}
			}

			// The divider height is shared between the sides: with 5 pixels the upper split loses
			// 2 and the lower 3. Dragging 100 into a 250 pixel span gives 98 and 147, which with
			// the divider add up to 250.
			int newSplitBorderHeight = splitDividerSize.Height - splitDividerSize.Height / 2;
			if (dragOffsetFromClick == 0)
				newSplitBorderHeight = 0;

			viewManager.SetSplitHeight(splitIndex, dragOffsetFromClick - splitDividerSize.Height / 2);
			viewManager.SetSplitHeight(splitIndex + next, topSplitHeight - dragOffsetFromClick - newSplitBorderHeight);

			// A zero offset removes the split; an offset equal to the span removes the neighbour.
			if (dragOffsetFromClick == 0)
				viewManager.RemoveSplitRow(splitIndex);
			else if (dragOffsetFromClick == topSplitHeight)
			{
				viewManager.SetSplitHeight(splitIndex, dragOffsetFromClick);
				viewManager.RemoveSplitRow(splitIndex + next);
			}
			foreach (View view in splitCollection)
			{
				view.HasHorizontalSplit = false;
				view.HasVerticalSplit = false;
			}
			viewManager.RightEdgeFlag = preserveSplitWidths;
			viewManager.BottomEdgeFlag = preserveSplitHeights;

			viewManager.LayoutSplits(clientArea);
			viewManager.ClearEditState();
			Invalidate();
		}

		private void EndHorizontalSplitDrag()
		{
			DrawHorizontalSplitMarker(splitMarkerPos);
			Cursor.Clip = savedCursorClip;
			dragMode = ModeKind.Idle;
			View view = splitCollection[resizeSplitIndex, 0];
			// The offset passed on is the marker's distance from the resized split's top.
			this.ResizeRowSplit(resizeSplitIndex, splitMarkerPos.Y - view.ClientRect.Top);
		}

		/// <summary>
		/// Only the first push saves the original cursor; further pushes replace the shown cursor
		/// without stacking, so one PopCursor restores the original.
		/// </summary>
		internal void PushCursor(Cursor cursor)
		{
			if (cursorStack.Count == 0)
				cursorStack.Push(Cursor);
			// settingCursor tells OnCursorChanged that the change comes from the grid itself.
			settingCursor = true;
			Cursor = cursor;
			settingCursor = false;
		}

		internal void PopCursor()
		{
			if (cursorStack.Count != 0)
			{
				settingCursor = true;
				Cursor = (Cursor)cursorStack.Pop();
				settingCursor = false;
			}
		}

		/// <summary>
		/// Raises the CursorChanged event.
		/// </summary>
		protected override void OnCursorChanged(EventArgs e)
		{
			base.OnCursorChanged(e);
			// A cursor set from outside while a temporary one shows replaces the saved cursor, so
			// PopCursor restores the outside choice.
			if (!settingCursor && cursorStack.Count != 0)
			{
				cursorStack.Pop();
				cursorStack.Push(Cursor);
			}
		}

		/// <summary>
		/// Hit test for the gap between adjacent split columns, recording which split lies before
		/// the gap; a point in BottomLeftRect counts as a hit with index 0.
		/// </summary>
		internal bool IsOnColumnSplit(int x, int y)
		{
			resizeSplitIndex = 0;
			if (viewManager.BottomLeftRect.Contains(x, y))
				return true;

			if (!IsRightToLeft)
			{
				for (int i = 0; i < splitCollection.colTotal - 1; i++)
				{
					Rectangle rect = this.clientArea;
					Rectangle splitLeft = splitCollection[0, i].ClientRect;
					Rectangle splitRight = splitCollection[0, i + 1].ClientRect;
					// The gap runs from one split's right edge to the next split's left edge: with
					// right 100 and left 105, x 100 to 104 hits, since Rectangle.Contains excludes
					// the right edge.
					rect.X = splitLeft.Right;
					rect.Width = splitRight.Left - splitLeft.Right;

					if (rect.Contains(x, y))
					{
						for (int j = 0; j < splitCollection.rowTotal; j++)
						{
							// The gap is refused if a split in that column, in any row, disallows
							// column moves.
							if (!splitCollection[j, i].AllowColumnMove)
								return false;
						}
						resizeSplitIndex = i;
						return true;
					}
				}
			}
			else
			{
				// Right-to-left layouts scan from the last column down, measuring the gap between
				// split i and split i - 1.
				for (int i = splitCollection.colTotal - 1; i > 0; i--)
				{
					Rectangle rect = this.clientArea;
					Rectangle splitLeft = splitCollection[0, i].ClientRect;
					Rectangle splitRight = splitCollection[0, i - 1].ClientRect;
					rect.X = splitLeft.Right;
					rect.Width = splitRight.Left - splitLeft.Right;

					if (rect.Contains(x, y))
					{
						for (int j = 0; j < splitCollection.rowTotal; j++)
						{
							if (!splitCollection[j, i].AllowColumnMove)
								return false;
						}
						resizeSplitIndex = i;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same test for gaps between split rows, with TopRightRect as the drop area; the gap is
		/// refused if a split in that row disallows splitting.
		/// </summary>
		internal bool IsOnRowSplit(int x, int y)
		{
			resizeSplitIndex = 0;
			if (viewManager.TopRightRect.Contains(x, y))
				return true;

			for (int i = 0; i < splitCollection.rowTotal - 1; i++)
			{
				Rectangle rect = this.clientArea;
				Rectangle splitTop = splitCollection[i, 0].ClientRect;
				Rectangle splitBottom = splitCollection[i + 1, 0].ClientRect;
				rect.Y = splitTop.Bottom;
				rect.Height = splitBottom.Top - splitTop.Bottom;

				if (rect.Contains(x, y))
				{
					for (int j = 0; j < splitCollection.colTotal; j++)
					{
						if (!splitCollection[i, j].AllowSplitting)
							return false;
					}
					resizeSplitIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Raises the MouseWheel event.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// A forwarded wheel event only raises the public event.
			if (isForwarding)
				return;
			viewManager.ForwardMouseUp(e);
			this.GetFirstVisibleRow();
			// Marking the event handled tells Windows Forms the wheel was consumed, so it is not
			// passed on for default processing.
			HandledMouseEventArgs he = e as HandledMouseEventArgs;
			if (he != null)
			{
				he.Handled = true;
			}
		}

		/// <summary>
		/// Empty hooks for subclasses to handle header and display column mouse actions.
		/// </summary>
		internal virtual void OnHeaderMouseDown(object sender, MouseEventArgs e)
		{
		}

		internal virtual void OnDisplayColumnClick(C1DisplayColumn dc)
		{
		}

		internal virtual void OnHeaderMouseUp(object sender, MouseEventArgs e)
		{
		}

		internal virtual void OnDisplayColumnResize(C1DisplayColumn dc, int rowIndex)
		{
		}

		internal virtual void HandleMouseMoveState(MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			// During a divider drag the marker follows the mouse and nothing reaches the views.
			if (dragMode == ModeKind.ColumnSplit)
			{
				this.MoveVerticalSplitMarker(p);
				return;
			}
			if (dragMode == ModeKind.RowSplit)
			{
				this.MoveHorizontalSplitMarker(p);
				return;
			}
			// Over a divider, with no view holding the capture, the split cursor is shown;
			// PushCursor keeps the normal one for later.
			if (!viewManager.HasLockedView && IsOnColumnSplit(e.X, e.Y))
			{
				this.PushCursor(Cursors.VSplit);
				return;
			}
			if (!viewManager.HasLockedView && IsOnRowSplit(e.X, e.Y))
			{
				this.PushCursor(Cursors.HSplit);
				return;
			}
			// Otherwise the view manager gets the event, and a false result restores the saved
			// cursor.
			if (!viewManager.ForwardMouseDown(e))
			{
				this.PopCursor();
			}
		}

		/// <summary>
		/// Handle mouse move events
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (isForwarding)
			{
				base.OnMouseMove(e);
				return;
			}

			Point p = new Point(e.X, e.Y);
			// Tip tracking is updated before the public MouseMove event and the grid's own
			// handling.
			UpdateTipTracking(p);

			base.OnMouseMove(e);
			HandleMouseMoveState(e);
		}

		internal virtual void HandleMouseDownState(MouseEventArgs e)
		{
			// A press without the left button only suppresses the click that follows.
			if ((e.Button & MouseButtons.Left) == MouseButtons.None)
			{
				suppressClick = true;
				return;
			}
			// The cursor the last move left decides: a split cursor starts a divider drag, in drop
			// mode when the press is inside the drop area.
			if (Cursor == Cursors.VSplit)
			{
				if (viewManager.BottomLeftRect.Contains(e.X, e.Y))
				{
					this.BeginVerticalSplitDrag(new Point(e.X, e.Y), true);
					return;
				}
				this.BeginVerticalSplitDrag(new Point(e.X, e.Y), false);
				return;
			}
			if (Cursor == Cursors.HSplit)
			{
				if (viewManager.TopRightRect.Contains(e.X, e.Y))
				{
					this.BeginHorizontalSplitDrag(new Point(e.X, e.Y), true);
					return;
				}
				this.BeginHorizontalSplitDrag(new Point(e.X, e.Y), false);
				return;
			}
			// Any other left press goes to the view manager.
			viewManager.ForwardMouseWheel(e);
		}

		/// <summary>
		/// For internal use only.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			inMouseDown = true;
			try
			{
				MouseButtons mouseButton = e.Button;

				if (isForwarding)
				{
					base.OnMouseDown(e);
					return;
				}

				suppressClick = false;
				this.HideDropDown();

				// The grid takes focus before the MouseDown handlers and its own handling run,
				// remembering whether it had it already.
				if (!(hadFocusOnMouseDown = Focused))
				{
					Focus();
				}
				base.OnMouseDown(e);
				// If the pressed buttons changed while the MouseDown handlers ran, the grid skips
				// its own handling of this press.
				if (Control.MouseButtons != mouseButton)
					return;

				this.HandleMouseDownState(e);
			}
			finally
			{
				inMouseDown = false;
			}
		}

		internal virtual void HandleMouseUpState(MouseEventArgs e)
		{
			// Releases without the left button are ignored; a left release ends a divider drag if
			// one is running and otherwise goes to the view manager.
			if ((e.Button & MouseButtons.Left) == MouseButtons.None)
				return;

			if (dragMode == ModeKind.ColumnSplit)
			{
				this.EndVerticalSplitDrag();
				return;
			}
			if (dragMode == ModeKind.RowSplit)
			{
				this.EndHorizontalSplitDrag();
				return;
			}
			viewManager.ForwardMouseMove(e);
		}

		/// <summary>
		/// Raises the <see cref="Control.MouseUp" /> event.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Disposal is checked before and after the public MouseUp event, since a handler may
			// dispose the grid.
			if (isDisposed)
				return;

			if (isForwarding)
			{
				base.OnMouseUp(e);
				return;
			}

			suppressClick = false;

			base.OnMouseUp(e);

			if (isDisposed)
				return;

			this.HandleMouseUpState(e);
		}

		/// <summary>
		/// Raises the <see cref="Control.MouseLeave" /> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			viewManager.ForwardFocusLost();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Raises the <see cref="Control.MouseEnter" /> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			viewManager.ForwardFocusGained();
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Raises the <see cref="Control.Click" /> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnClick(EventArgs e)
		{
			this.HideDropDown();
			base.OnClick(e);

			// The public Click is raised for every click; the grid's own click handling runs only
			// for clicks that did not come from a view.
			if (!isForwarding)
				this.HandleClickState(e);
		}

		/// <summary>
		/// Raises the <see cref="Control.DoubleClick" /> event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnDoubleClick(EventArgs e)
		{
			if (isForwarding)
			{
				base.OnDoubleClick(e);
				return;
			}

			this.HideDropDown();
			base.OnDoubleClick(e);
			// Ignored after a press without the left button.
			if (suppressClick)
				return;

			suppressClick = false;
			try
			{
				Point formPt = PointToClient(Control.MousePosition);

				// A double-click beside a row in floating editor mode focuses the editor; other
				// double-clicks go to the view manager at the mouse point.
				if (this.IsOutsideRowBounds(formPt) && viewManager.ActiveView.Marquee == MarqueeEnum.FloatingEditor)
				{
					viewManager.ActiveView.ActiveEditor.FocusEditor();
				}
				else
				{
					viewManager.ForwardDragStart(PointToClient(Control.MousePosition));
				}
			}
			catch
			{
			}
		}

		private bool IsOutsideRowBounds(Point point)
		{
			// True only when the point lies on a row of the view under it, is not on a column, and
			// falls outside that row's bounds.
			bool found = false;
			int rowIndex = -1;
			int colIndex = -1;
			View view = viewManager.ViewAtPoint(point);
			if (view != null && view.TryGetRowAtPoint(point, out rowIndex) && !view.HitTestColumn(point, out colIndex))
			{
				found = !view.GetRowBounds(rowIndex).Contains(point);
			}
			return found;
		}

		internal virtual void HandleClickState(EventArgs e)
		{
			if (suppressClick)
				return;

			suppressClick = false;
			Point formPt = PointToClient(Control.MousePosition);

			// Same floating editor rule as for double-clicks; clicks during a divider drag are not
			// passed on, and other clicks clear RowChangePending so the move they cause can raise
			// RowColChange.
			if (this.IsOutsideRowBounds(formPt) && viewManager.ActiveView.Marquee == MarqueeEnum.FloatingEditor)
			{
				if (viewManager.ActiveView.ActiveEditor != null)
				{
					viewManager.ActiveView.ActiveEditor.FocusEditor();
					return;
				}
			}
			else if (dragMode != ModeKind.RowSplit && dragMode != ModeKind.ColumnSplit)
			{
				RowChangePending = false;
				viewManager.ForwardDoubleClick(formPt);
			}
		}

		private void PaintCaption(PaintEventArgs e)
		{
			if (caption.Length > 0)
			{
				Rectangle rectangle = ClientRectangle;
				rectangle.Height = this.captionHeightPx;

				Style style = captionStyle;

				// The Inactive style replaces the caption style while the grid lacks focus and
				// AllowInactiveStyle is on.
				if (!ContainsFocus && allowInactiveStyle)
					style = inactiveStyle;

				if (Renderer != null)
				{
					// The renderer draws first and returns flags; the style then draws with All ^
					// flags, every part whose flag the renderer did not return.
					DrawCellFlags drawCellFlags = DrawCell(e.Graphics, rectangle, -1, -1, -1, caption, style, GridRenderer.CellType.Caption);
					style.DrawTextCellWithFlags(e.Graphics, rectangle, caption, DrawCellFlags.All ^ drawCellFlags);
					return;
				}
				style.DrawTextCell(e.Graphics, rectangle, caption);
			}
		}

		/// <summary>
		/// Raises the <see cref="Control.Paint" /> event.
		/// </summary>
		/// <param name="e">A <see cref="PaintEventArgs" /> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Caption first, then the views, then the editor overlay on top of both.
			this.PaintCaption(e);
			viewManager.PaintViews(e);
			this.PaintEditorOverlay(e);
		}

		private void PaintEditorOverlay(PaintEventArgs e)
		{
			if (editorOverlay != null)
				editorOverlay.Draw(e);
		}

		private void InvalidateCaption()
		{
			if (caption.Length > 0)
			{
				Rectangle rect = ClientRectangle;
				rect.Height = this.captionHeightPx;
				Invalidate(rect);
			}
		}

		/// <summary>
		/// Gets the required creation parameters when the control handle is created.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// Custom style uses the BorderStyle property; other visual styles take the
				// renderer's border style. The BorderStyle and VisualStyle setters recreate the
				// handle so these flags are read again.
				BorderStyle borderStyle = this.VisualStyle == VisualStyle.Custom ? borderStyleValue : Renderer.BorderStyle;

				if (borderStyle == BorderStyle.FixedSingle)
					createParams.Style |= /*WS_BORDER*/0x00800000;
				else if (borderStyle == BorderStyle.Fixed3D)
					createParams.ExStyle |= /*WS_EX_CLIENTEDGE*/0x00000200;

				if (IsRightToLeft)
				{
					createParams.ExStyle |= 12288;
				}
				return createParams;
			}
		}

		internal void NotifyComponentChanged()
		{
			// Only in the designer; failures from the change service are ignored.
			if (DesignMode)
			{
				// notify change service that instance will be updated
				IComponentChangeService changes = (IComponentChangeService)Site.GetService(typeof(IComponentChangeService));
				if (changes != null)
				{
					try
					{
						changes.OnComponentChanging(this, null);
						changes.OnComponentChanged(this, null, null, null);
					}
					catch
					{
					}
				}
			}
		}

		private void OnColumnChanged(object sender, ColumnEventArgs e)
		{
			this.NotifyComponentChanged();
			Invalidate();
		}

		internal virtual void OnColumnLayoutChanged(object sender, ColumnEventArgs e)
		{
		}

		internal virtual void OnColumnValueChanged(object sender, ColumnEventArgs e)
		{
		}

		private void OnCaptionStyleChanged(object sender, AttributeChangedEventArgs e)
		{
			int newCaptionHeight = MeasureStyleHeight(captionStyle);
			if (((e.Attributes & AttributeFlags.Font) != 0) && (newCaptionHeight != captionHeightPx))
			{
				captionHeightPx = newCaptionHeight;
				this.UpdateClientArea();
				viewManager.ResizeSplits(previousClientArea, clientArea);
				previousClientArea = clientArea;
				this.UpdateLayoutState();
				Invalidate();
			}
			else
				this.InvalidateCaption();

			viewManager.NotifyValueChanged(sender, e);
		}

		private void OnNamedStyleChanged(object sender, AttributeChangedEventArgs e)
		{
			if ((e.Attributes & AttributeFlags.Font) != 0)
			{
				(viewManager.ActiveView as Split)?.AllowsEdit();
			}

			Invalidate();
		}

		private void OnRowSelectorStyleChanged(object sender, AttributeChangedEventArgs e)
		{
			this.LoadRowSelectorGlyphs();
			Invalidate();
		}

		private void OnRowStyleChanged(object sender, AttributeChangedEventArgs e)
		{
			foreach (View view in splitCollection)
			{
				view.ClearFetchedStyles();
			}
			Invalidate();
		}

		internal Rectangle FilterBarArea
		{
			get
			{
				return this.filterBarArea;
			}
			set
			{
				this.filterBarArea = value;
			}
		}

		internal virtual void OnLayoutReset()
		{
		}

		internal virtual C1DataColumn CreateColumn(PropertyDescriptor pd)
		{
			return new C1DataColumn(pd, this);
		}

		internal virtual void ClearAllColumns()
		{
			columnLayoutState = LayoutEnum.None;
			viewManager.AllViewsValid();
			columnCollection.Clear();
			relatedDescriptors.Clear();
			failedDescriptors.Clear();
			viewManager.ForwardColumnsChanged(null);
			viewManager.SetRowIndex(0);
			if (this.IsInDesignMode())
				viewManager.SetRowIndex(2);

			this.UpdateLayoutState();
			Invalidate();
		}

		internal void RefreshCellDisplays()
		{
			foreach (View view in splitCollection)
			{
				foreach (C1DisplayColumn dc in view.DisplayColumns2)
				{
					dc.ResetStyles();
				}
			}
		}

		internal void ResetRowHeight()
		{
			RowHeight = MeasureStyleHeight(m_styleNormal);
		}

		internal void BeginViewsUpdate()
		{
			foreach (View view in splitCollection)
				view.ApplyRowHeight();
		}

		internal void EndViewsUpdate()
		{
			foreach (View view in splitCollection)
				view.ApplyCaptionHeight();
		}

		internal void ApplyCaptionStyleHeight()
		{
			CaptionHeight = MeasureStyleHeight(captionStyle);
		}

		/// <summary>
		/// Given a Style, compute the proper height of a band that uses it.
		/// </summary>
		/// <param name="style">Style object to use to compute the proper height</param>
		/// <returns>Proper height based on the font attribute of the Style object</returns>
		internal int MeasureStyleHeight(Style style)
		{
			return style.Font.Height + 4;
		}

		internal void SetRowHeightInternal(int value)
		{
			if (value == 0)
				rowHeightPx = m_styleNormal.Font.Height + 2;
			else
				rowHeightPx = value;

			viewManager.ClearEditState();
			Invalidate();
		}

		internal virtual void OnDataBound()
		{
		}

		private PropertyDescriptor[] AppendDescriptor(PropertyDescriptor descriptor, PropertyDescriptor[] pdc)
		{
			int count = pdc == null ? 0 : pdc.Length;
			count++;
			PropertyDescriptor[] result = new PropertyDescriptor[count];
			if (pdc != null)
				pdc.CopyTo(result, 0);
			result[count - 1] = descriptor;
			return result;
		}

		// maintain a list (descriptorLevels) containing all PropertyDescriptorCollection objects
		private void CollectDescriptorLevels(PropertyDescriptorCollection pdc, PropertyDescriptor[] pdcPrev = null)
		{
			if (descriptorLevels.Count > 10)
				return;

			descriptorLevels.Add(new DescriptorLevel(pdc, pdcPrev));
			int n = pdc.Count;
			for (int i = 0; i < n; i++)
			{
				if (typeof(IList).IsAssignableFrom(pdc[i].PropertyType))
				{
					ITypedList tl = boundRowSource.List as ITypedList;
					if (tl != null)
					{
						try
						{
							PropertyDescriptor[] pd2 = this.AppendDescriptor(pdc[i], pdcPrev);
							PropertyDescriptorCollection pdc2 = tl.GetItemProperties(pd2);
							if (this.DescriptorCollectionsMatch(pdc2, pdc))
								continue;
							this.CollectDescriptorLevels(pdc2, pd2);
						}
						catch (Exception) { }
					}
				}
			}
		}

		internal void ResetDescriptorList(PropertyDescriptorCollection pdc)
		{
			descriptorLevels.Clear();
			CollectDescriptorLevels(pdc, null);
		}

		private bool DescriptorsMatch(PropertyDescriptor pd1, PropertyDescriptor pd2)
		{
			return (pd1.Name == pd2.Name) && (pd1.PropertyType == pd2.PropertyType);
		}

		private bool DescriptorCollectionsMatch(PropertyDescriptorCollection x, PropertyDescriptorCollection y)
		{
			if (x.Count != y.Count)
				return false;
			for (int i = 0; i < x.Count; i++)
			{
				if (!DescriptorsMatch(x[i], y[i]))
					return false;
			}
			return true;
		}

		internal void SyncColumnsToSource()
		{
			if (columnCollection.Count == 0)
			{
				RebuildColumns();
				return;
			}

			if (boundRowSource == null)
			{
				SetDataSource(dataSource, dataMemberInfo, true);
			}
			PropertyDescriptorCollection pdc = null;
			if (boundRowSource != null)
			{
				pdc = boundRowSource.GetItemProperties();
				ResetDescriptorList(pdc);
				Hashtable fieldMap = new Hashtable();
				for (int i = 0; i < columnCollection.Count; i++)
				{
					if (columnCollection[i].DataField != "")
					{
						fieldMap.Add(columnCollection[i].DataField, 0);
					}
				}
				for (int j = 0; j < descriptorLevels.Count; j++)
				{
					pdc = descriptorLevels[j].Descriptors;
					foreach (PropertyDescriptor pd in pdc)
					{
						if (!typeof(IList).IsAssignableFrom(pd.PropertyType) && fieldMap[pd.Name] == null)
						{
							fieldMap.Add(pd.Name, 0);
							columnCollection.Add(new C1DataColumn(pd, this));
							foreach (View view in splitCollection)
							{
								view.DisplayColumns2[pd.Name].Visible = true;
							}
						}
					}
				}
				this.UpdateLayoutState();
				viewManager.ClearEditState();
				Invalidate();
				layoutDirty = false;
			}
		}

		internal void RebuildColumns()
		{
			if (boundRowSource == null)
			{
				SetDataSource(dataSource, dataMemberInfo, true);
			}

			columnCollection.Clear();
			relatedDescriptors.Clear();
			failedDescriptors.Clear();
			viewManager.ForwardColumnsChanged(null);
			viewManager.SetRowIndex(0);

			PropertyDescriptorCollection pdc = null;
			if (boundRowSource != null)
			{
				pdc = boundRowSource.GetItemProperties();
				this.CreateColumns(pdc);
				if (this.IsInDesignMode())
					viewManager.SetRowIndex(2);
				else
					viewManager.SetRowIndex(boundRowSource.List.Count);

				viewManager.ForwardColumnsChanged(columnCollection);

				if (columnCollection.Count > 0 && this.DesignMode)
					columnLayoutState = LayoutEnum.Modified;
				else
					columnLayoutState = LayoutEnum.None;
			}
			else if (this.IsInDesignMode())
			{
				viewManager.SetRowIndex(2);
			}

			this.UpdateLayoutState();
			viewManager.ClearEditState();
			Invalidate();
			layoutDirty = false;
		}

		private bool ContainsCollection(ArrayList list, PropertyDescriptorCollection e)
		{
			bool dupTable = false;
			foreach (PropertyDescriptorCollection pdc in list)
			{
				if (pdc.Count == e.Count)
				{
					dupTable = true;
					for (int i = pdc.Count, j = 0; j < i; j++)
					{
						if (!pdc[j].Equals(e[j]))
						{
							dupTable = false;
							break;
						}
					}
					if (dupTable)
						return true;
				}
			}
			return dupTable;
		}

		private void CreateColumns(PropertyDescriptorCollection pdc)
		{
			visitedCollections.Clear();
			this.CreateColumnsAtLevel(pdc, 0, null, null);
			visitedCollections.Clear();
		}

		private void CreateColumnsAtLevel(PropertyDescriptorCollection pdc, int level, DataRelation relation, PropertyDescriptor[] prevpDescs = null)
		{
			visitedCollections.Add(pdc);
			PropertyDescriptorCollection childPdc = null;
			PropertyDescriptor childDescriptor = null;
			PropertyDescriptor[] childPath = null;
			for (int n = pdc.Count, i = 0; i < n; i++)
			{
				if (typeof(IList).IsAssignableFrom(pdc[i].PropertyType))
				{
					ITypedList tl = boundRowSource.List as ITypedList;
					if (tl != null)
					{
						childPath = this.AppendDescriptor(pdc[i], prevpDescs);
						PropertyDescriptorCollection pdc2 = tl.GetItemProperties(childPath);
						if (!pdc2.Equals(pdc) && !ContainsCollection(visitedCollections, pdc2))
						{
							childDescriptor = pdc[i];
							childPdc = pdc2;
							if (dataSource != null)
							{
								if (typeof(DataSet).IsInstanceOfType(dataSource))
								{
									DataSet ds = dataSource as DataSet;
									if (ds != null)
										relation = ds.Relations[childDescriptor.Name];
								}
								else if (typeof(DataTable).IsInstanceOfType(dataSource))
								{
									DataTable dt = dataSource as DataTable;
									if (dt != null && dt.DataSet != null)
										relation = dt.DataSet.Relations[childDescriptor.Name];
								}
							}
							for (int jj = 0; jj < columnCollection.Count; jj++)
							{
								C1DataColumn dc = columnCollection[jj];
								if (dc.Level == level)
								{
									if (relation == null)
									{
										dc.Relation = true;
										break;
									}
									for (int k = 0; k < relation.ParentColumns.Length; k++)
									{
										if (dc.DataField == relation.ParentColumns[k].ColumnName)
											dc.RelationState = RelationState.Parent;
									}
								}
							}
						}
					}
				}
				else
				{
					C1DataColumn column = this.CreateColumn(pdc[i]);
					column.Level = level;
					column.Depth = i;
					if (relation != null)
					{
						for (int k = 0; k < relation.ChildColumns.Length; k++)
						{
							if (column.DataField == relation.ChildColumns[k].ColumnName)
								column.RelationState = RelationState.Child;
						}
					}
					column.ColumnChanged += OnColumnChanged;
					column.ExpressionModified += OnColumnLayoutChanged;
					column.FooterExpressionModified += OnColumnValueChanged;
					columnCollection.Add(column);
				}
			}
			if (childPdc != null)
			{
				relatedDescriptors.Insert(level, childDescriptor);
				this.CreateColumnsAtLevel(childPdc, level + 1, null, childPath);
			}
		}

		internal void ResetViewCache()
		{
			foreach (View view in splitCollection)
				view.UpdateImeMode();
		}

		#region SetDataSource code

		/// <summary>
		/// Sets the data source and data member that the grid is bound to.
		/// </summary>
		protected virtual void SetDataSource(object datasource, BindingMemberInfo newDisplayMember, bool force)
		{
			knownRowCount = -1;
			settingDataSource = true;
			failedProperties.Clear();

			bool dataSourceChanged = !(datasource == dataSource);
			bool newDisplayMemberChanged = !dataMemberInfo.Equals(newDisplayMember);
			bool listChanged = false;

			if (dataSourceChanged | newDisplayMemberChanged | force)
			{
				if (savedColumnIndex == -1)
				{
					savedColumnIndex = (boundRowSource == null || boundRowSource.Count == 0 || viewManager.ActiveView.VisibleColumnCount2 == 0 ? -1 : viewManager.ActiveView.CurrentColumn);
				}

				int oldCurrentRowIndex = boundRowSource == null || boundRowSource.Count == 0 || savedColumnIndex == -1 ? -1 : boundRowSource.Position;
				if (selectedColumns != null)
					selectedColumns.DeselectAll();
				if (selectedRows != null)
					selectedRows.ClearRows(false, true);
				View view = viewManager.ActiveView;
				if (view != null && AllowFilter)
				{
					view.OnLayoutChanged();
					view.FinishCellEdit();
					failedProperties.Clear();
				}
				pendingCellValues.Clear();
				viewManager.AllViewsValid();
				if (dataSource is IComponent)
				{
					((IComponent)dataSource).Disposed -= new EventHandler(OnDataSourceDisposed);
				}
				if (dataSource is BindingSource)
				{
					BindingSource src = (BindingSource)dataSource;
					src.DataSourceChanged -= new EventHandler(OnBindingSourceDataSourceChanged);
					src.DataMemberChanged -= new EventHandler(OnBindingSourceDataMemberChanged);
				}

				dataSource = datasource;

				if (dataSource is BindingSource)
				{
					BindingSource src = (BindingSource)dataSource;
					src.DataSourceChanged += new EventHandler(OnBindingSourceDataSourceChanged);
					src.DataMemberChanged += new EventHandler(OnBindingSourceDataMemberChanged);
				}
				dataMemberInfo = newDisplayMember;
				if (dataSource is IComponent)
				{
					((IComponent)dataSource).Disposed += new EventHandler(OnDataSourceDisposed);
				}

				CurrencyManager lm = null;
				IBindingList blp = null;
				BeginBindingUpdate();
				BindingContext bc = BindingContext;
				if (BindingContext == null)
					bc = new BindingContext();
				EndBindingUpdate();
				if (datasource != null && bc != null && datasource != Convert.DBNull)
				{
					try
					{
						lm = (CurrencyManager)bc[datasource, newDisplayMember.BindingMember];
						try
						{
							lm.GetItemProperties();
						}
						catch
						{
							lm = null;
						}
					}
					catch
					{
						lm = null;
						if (!InEndInit)
						{
							settingDataSource = false;
							return;
						}
					}
					if (lm != null)
					{
						blp = lm.List as IBindingList;
					}
				}

				if (force || boundRowSource == null || !boundRowSource.IsSameManager(lm))
				{
					listChanged = true;
					if (bindingList != null && bindingList.SupportsChangeNotification)
						bindingList.ListChanged -= new ListChangedEventHandler(OnListChanged);

					if (boundRowSource != null)
					{
						boundRowSource.RemovePositionChangedHandler(new EventHandler(OnCurrentChanged));
						boundRowSource.RemoveItemChangedHandler(new ItemChangedEventHandler(OnItemChanged));
					}
					boundRowSource = lm == null ? null : new CurrencyManagerWrapper(lm);
					bindingList = blp;
					lastListFilter = "";

					if (bindingList != null)
					{
						if (bindingList is IBindingListView)
							lastListFilter = ((IBindingListView)bindingList).Filter;

						ClearBindingListCache();
						if (bindingList.SupportsChangeNotification)
						{
							suppressListChanged = false;
							bindingList.ListChanged += new ListChangedEventHandler(this.OnListChanged);
						}

						listAllowsNew = bindingList.AllowNew;
						listAllowsEdit = bindingList.AllowEdit;
						listAllowsRemove = bindingList.AllowRemove;

						lateBoundSource = C1.Data.LateBindingIC1DataSource.GetDataSource(bindingList);
						if (lateBoundSource != null)
							lateBoundSource.SetBoundControl(this, Name);
					}
					else
					{
						listAllowsNew = false;
						listAllowsEdit = false;
						listAllowsRemove = false;
					}

					if (boundRowSource != null)
					{
						boundRowSource.AddItemChangedHandler(new ItemChangedEventHandler(OnItemChanged));
						boundRowSource.AddPositionChangedHandler(new EventHandler(OnCurrentChanged));
					}

					int row, col;
					if (boundRowSource != null && newDisplayMemberChanged | dataSourceChanged | force)
					{
						this.ResetDescriptorList(boundRowSource.GetItemProperties());

						if (this.DesignMode && newDisplayMemberChanged | dataSourceChanged && !suppressDesignPrompt && columnLayoutState == LayoutEnum.Modified && !layoutDirty
							&& MessageBox.Show(DesignStrings.ReplaceExistingColumnLayout, "GaldaTia", MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							this.RebuildColumns();
						}
						if (columnLayoutState == LayoutEnum.None && !layoutDirty)
						{
							this.RebuildColumns();
							if (viewManager.ActiveView.IsDragging)
							{
								foreach (Split split in splitCollection)
									split.UpdateColumnSizeRatios();
							}
						}
						else
						{
							int count = boundRowSource.List.Count;
							if (IsInDesignMode())
								count = 2;
							viewManager.SetRowIndex(count);
							knownRowCount = boundRowSource.Count;
							if (IsInDesignMode())
								Invalidate();
						}
					}
					if (boundRowSource == null)
					{
						int count = IsInDesignMode() ? 2 : 0;
						viewManager.SetRowIndex(count);
						descriptorLevels.Clear();
					}

					if (IsLastRowEmpty)
						viewManager.ActiveView.LayoutRows();
					if (isInitialized)
						hasPendingRebind = true;

					row = RowCount == 0 ? -1 : RowPosition;
					col = viewManager.ActiveView.DisplayColumns2.Count == 0 ? -1 : viewManager.ActiveView.CurrentColumn;
					if (row == -1 || col == -1)
					{
						row = -1;
						col = -1;
					}
					if (listChanged)
					{
						if (row != oldCurrentRowIndex || col != savedColumnIndex)
						{
							RowChangePending = false;
							positionRecorder.Record(0, row, col);
							this.RaiseBeforeRowColChange(new CancelEventArgs());
							this.RaiseRowColChange(new RowColChangeEventArgs(oldCurrentRowIndex, savedColumnIndex));
							failedProperties.Clear();
						}
					}
					if (hasPendingRebind)
					{
						this.RaiseDataSourceChanged(EventArgs.Empty);
						failedProperties.Clear();
					}
				}
			}

			settingDataSource = false;
		}

		private void OnBindingSourceDataMemberChanged(object sender, EventArgs e)
		{
			OnBindingSourceChanged();
		}

		private void OnBindingSourceDataSourceChanged(object sender, EventArgs e)
		{
			OnBindingSourceChanged();
		}

		private void OnBindingSourceChanged()
		{
			BindingSource bs = (BindingSource)dataSource;
			if (bs.DataSource == null || String.IsNullOrEmpty(bs.DataMember))
			{
				SetDataSource(dataSource, dataMemberInfo, true);
				return;
			}

			if (bs.DataSource.GetType().GetProperty(bs.DataMember) != null)
			{
				SetDataSource(dataSource, dataMemberInfo, true);
			}
		}

		private bool IsLastRowEmpty
		{
			get
			{
				if (viewManager.ActiveView.Rows2.Count == 0)
					return false;
				if (viewManager.ActiveView.Rows2[viewManager.ActiveView.Rows2.Count - 1].OffsetY == 0)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Returns the position of the first row displayed in the grid.
		/// </summary>
		/// <returns>An Integer that is the position of the first displayed row.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int GetFirstVisibleRow()
		{
			return viewManager.ActiveView.GetFirstVisibleRow();
		}

		/// <summary>
		/// Returns the number of rows that may be displayed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual int GetVisibleRowCount()
		{
			viewManager.ActiveView.LayoutRows();
			return viewManager.ActiveView.GetLastVisibleRow() - viewManager.ActiveView.GetFirstVisibleRow();
		}

		/// <summary>
		/// Scrolls the grid so that the specified row is the first one displayed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ScrollToRow(int firstVisibleRow, int rowCount)
		{
			View master = viewManager.ActiveView;
			if (rowCount != master.Rows2.Count && rowCount > 0)
			{
				firstVisibleRow = (int)((long)firstVisibleRow * master.Rows2.Count / rowCount);
			}

			if (firstVisibleRow >= master.Rows2.Count)
			{
				firstVisibleRow = master.Rows2.Count;
			}

			master.ScrollRowIntoView2(firstVisibleRow);
			boundRowSource.Position = GetFirstVisibleRow();
		}

		private void OnDataSourceDisposed(object sender, EventArgs e)
		{
			this.SetDataSource(null, new BindingMemberInfo(""), true);
		}

		internal virtual void RebuildRows(bool keepPosition)
		{
			viewManager.AllViewsValid();
			int newPosition;
			if (boundRowSource != null)
			{
				int rows = boundRowSource.List.Count;
				if (IsInDesignMode())
					rows = 2;
				viewManager.SetCurrentRow(rows, RowPosition);
			}
			else if (showHeadersOnly || IsInDesignMode())
				viewManager.SetCurrentRow(2, RowPosition);

			viewManager.ClearEditState();

			newPosition = RowPosition;
			if (!showHeadersOnly && boundRowSource != null && newPosition >= 0 && newPosition < boundRowSource.List.Count)
				viewManager.NavigateToRow(RowPosition, true, false);
			Invalidate();
		}

		internal void RefreshRowsFromList()
		{
			this.RebuildRows(false);
		}

		private void OnItemChanged(object sender, ItemChangedEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ItemChangedEventHandler(OnItemChanged), new object[] { sender, e });
				return;
			}
			if (boundRowSource != null)
			{
				if (e.Index == -1)
				{
					if (bindingList != boundRowSource.List)
					{
						if (bindingList != null && bindingList.SupportsChangeNotification)
						{
							bindingList.ListChanged -= new ListChangedEventHandler(OnListChanged);
						}
						bindingList = boundRowSource.List as IBindingList;
						if (bindingList != null)
						{
							knownRowCount = bindingList.Count;
							if (bindingList.SupportsChangeNotification)
							{
								suppressListChanged = false;
								bindingList.ListChanged += new ListChangedEventHandler(OnListChanged);
							}
						}
						this.RefreshRowsFromList();
						return;
					}
				}
				else
				{
					bool sel = (e.Index == viewManager.ActiveView.CurrentRow);
					if (sel && !suppressEditEvents)
					{
						viewManager.ActiveView.FinishCellEdit();
					}
					viewManager.ScrollRowIntoView(e.Index);
					if (sel && !suppressRowUpdate)
					{
						viewManager.ActiveView.UpdateFloatingEditor(false);
					}
				}
			}
		}

		// Follows the current position of the bound list.
		private void OnCurrentChanged(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(OnCurrentChanged), new object[] { sender, e });
				return;
			}

			bool oldUpdating = inPositionChange;
			inPositionChange = true;
			if (!oldUpdating)
			{
				RowChangePending = false;
			}
			if (boundRowSource != null && !suppressRowUpdate)
			{
				int oldCurrentRowIndex = viewManager.ActiveView.CurrentRow;
				int oldViewIndex = viewManager.ActiveView.CurrentColumn;
				pendingCellValues.Clear();
				viewManager.NavigateToRow(this.RowPosition, true, true);

				if (!rowChangePending)
				{
					if (oldCurrentRowIndex != RowPosition || lastRowCount == 0 && !allowAddNew)
					{
						if (!this.CanSkipRowChange() && !bindingUpdating)
						{
							if (lastRowCount != 0)
							{
								this.RaiseRowColChange(new RowColChangeEventArgs(oldCurrentRowIndex, oldViewIndex));
							}
							else if (oldCurrentRowIndex == 0)
							{
								this.RaiseRowColChange(new RowColChangeEventArgs(-1, -1));
							}
						}
					}
				}
			}
			lastRowCount = boundRowSource != null ? boundRowSource.Count : 0;
			inPositionChange = oldUpdating;
		}

		internal void SetRowPosition(int index, bool clearPending = true, bool verify = true)
		{
			if (clearPending)
				pendingCellValues.Clear();
			viewManager.NavigateToRow(index, verify, false);
		}

		internal bool IsBindingUpdating
		{
			get
			{
				return bindingUpdating;
			}
		}

		internal void BeginBindingUpdate()
		{
			bindingUpdating = true;
		}

		internal void EndBindingUpdate()
		{
			bindingUpdating = false;
		}

		/// <summary>
		/// Monitors the ListChanged event of the bound list.
		/// </summary>
		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ListChangedEventHandler(OnListChanged), new object[] { sender, e });
				return;
			}

			if (suppressListChanged)
				return;

			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					if (boundRowSource.Count == knownRowCount)
						return;

					if (e.NewIndex != -1)
					{
						if (isAddingNew)
							viewManager.UpdateColumnAt(e.NewIndex);
						else
						{
							viewManager.AddRowToAll(e.NewIndex);
							this.rowAddedExternally = true;
						}
						ShiftSelectedRows(e.NewIndex, 1);
					}
					knownRowCount = boundRowSource.Count;
					return;
				case ListChangedType.ItemChanged:
					viewManager.ScrollRowIntoView(e.NewIndex);
					return;
				case ListChangedType.ItemDeleted:
					viewManager.DeleteRow(e.NewIndex);
					int highlightedRowIndex = selectedRows.IndexOf(e.NewIndex);
					if (highlightedRowIndex != -1)
					{
						selectedRows.RemoveRow(highlightedRowIndex, false);
					}
					ShiftSelectedRows(e.NewIndex, -1);
					this.rowAddedExternally = false;
					knownRowCount = boundRowSource.Count;
					return;
				case ListChangedType.ItemMoved:
					if (e.OldIndex < 0)
					{
						viewManager.AddRowToAll(e.NewIndex);
						if (RowPosition == -1)
						{
							boundRowSource.Refresh();
						}
						ShiftSelectedRows(e.NewIndex, 1);
						return;
					}
					if (e.NewIndex < 0)
						return;
					viewManager.MoveRowAll(e.OldIndex, e.NewIndex);
					ShiftSelectedRows(e.OldIndex, -1);
					ShiftSelectedRows(e.NewIndex, 1);
					return;
				case ListChangedType.PropertyDescriptorChanged:
					LayoutEnum oldLayout = columnLayoutState;
					if (columnLayoutState == LayoutEnum.Modified && boundRowSource != null)
					{
						this.ResetDescriptorList(boundRowSource.GetItemProperties());
					}
					else
					{
						this.RebuildColumns();
					}
					columnLayoutState = oldLayout;
					return;
				case ListChangedType.Reset:
					break;
				default:
					return;
			}

			isAddingNew = false;
			if (CurrentPosition == null)
				CurrentPosition = this.CreateSnapshot();
			CurrentPosition.RestoreGroupState();
			if (sender is IBindingListView)
			{
				if (String.IsNullOrEmpty(((IBindingListView)sender).Filter) && !String.IsNullOrEmpty(lastListFilter))
					ClearFilterCaches();

				lastListFilter = ((IBindingListView)sender).Filter;
			}
			ClearBindingListCache();

			if (e.NewIndex == -1)
				this.RebuildRows(false);
			else
				this.RebuildRows(true);
			failedProperties.Clear();
			CurrentPosition.RestoreGroupState();
			knownRowCount = boundRowSource.Count;
		}

		private void ShiftSelectedRows(int cursor, int delta)
		{
			for (int i = 0; i < this.selectedRows.Count; i++)
			{
				if (this.selectedRows[i] >= cursor)
				{
					this.selectedRows[i] += delta;
				}
			}
		}

		private void ClearFilterCaches()
		{
			foreach (View view in splitCollection)
			{
				view.ClearColumnFilters();
			}
		}

		internal IBindingList GetBindingListByPath(int[] itemsPath, int itemsPath_length)
		{
			return ResolveBindingList(null, 0, itemsPath, itemsPath_length);
		}

		internal IBindingList ResolveBindingList(IList av, int currentStage, int[] itemsPath, int itemsPath_length)
		{
			if (boundRowSource == null)
				return null;
			if (av == null)
			{
				av = boundRowSource.List;
				currentStage = 0;
			}
			if (av == null)
				return null;
			if (itemsPath_length == 0)
				return av as IBindingList;

			IBindingList bl;
			for (int i = currentStage; i < itemsPath_length; i++)
			{
				int offset = itemsPath[i];
				if (av.Count >= offset + 1)
				{
					PropertyDescriptor idx = (PropertyDescriptor)relatedDescriptors[i];
					if (failedDescriptors.Contains(idx))
						break;
					try
					{
						object item = idx.GetValue(av[offset]);
						IListSource listSource = item as IListSource;
						if (listSource != null)
							av = listSource.GetList();
						else
							av = item as IList;
					}
					catch (ArgumentException)
					{
						failedDescriptors.Add(idx);
						break;
					}
				}
			}
			bl = av as IBindingList;
			if (bl == null && av is ArrayList)
				bl = new ArrayListBindingList((ArrayList)av);
			return bl;
		}

		internal static string JoinPath(int[] itemsPath, int itemsPath_length)
		{
			string sb = "";
			for (int i = 0; i < itemsPath_length; i++)
			{
				sb = sb + itemsPath[i].ToString() + ",";
			}
			return sb.Substring(0, sb.Length - 1);
		}

		internal IBindingList GetBindingListForPath(int[] itemsPath, int itemsPath_length)
		{
			return GetCachedBindingList(itemsPath, itemsPath_length, false);
		}

		internal IBindingList GetCachedBindingList(int[] itemsPath, int itemsPath_length, bool create)
		{
			if (itemsPath_length == 0)
			{
				if (boundRowSource == null)
					return null;
				return boundRowSource.List as IBindingList;
			}
			if (itemsPath_length == this.GetColumnCount() + 1)
				return null;
			if (bindingListCache == null)
			{
				if (create)
					bindingListCache = new Hashtable();
				else
					return null;
			}

			string tag = JoinPath(itemsPath, itemsPath_length);
			if (bindingListCache.ContainsKey(tag))
				return (IBindingList)bindingListCache[tag];

			if (create)
			{
				int i = itemsPath_length - 1;
				IBindingList start = null;
				for (; i > 0; i--)
				{
					string t = JoinPath(itemsPath, i);
					if (bindingListCache.ContainsKey(t))
					{
						start = (IBindingList)bindingListCache[t];
						break;
					}
				}
				IBindingList resolved = ResolveBindingList(start, i, itemsPath, itemsPath_length);
				bindingListCache.Add(tag, resolved);
				return resolved;
			}
			return null;
		}

		internal void ClearBindingListCache()
		{
			if (bindingListCache != null)
				bindingListCache.Clear();
		}

		internal void RemoveCachedPaths(int[] itemsPath, int itemsPath_length)
		{
			if (bindingListCache != null)
			{
				for (; itemsPath_length < MaxPathDepth; itemsPath_length++)
				{
					string tag = JoinPath(itemsPath, itemsPath_length);
					if (!bindingListCache.ContainsKey(tag))
						break;
					bindingListCache.Remove(tag);
				}
			}
		}

		internal bool CommitDataSource()
		{
			bool success = true;
			bool oldSuppress = suppressRowUpdate;
			try
			{
				if (isAddingNew)
				{
					suppressRowUpdate = true;
				}
				boundRowSource.EndEdit();
				suppressRowUpdate = oldSuppress;
			}
			catch (Exception e)
			{
				suppressRowUpdate = oldSuppress;
				success = false;
				ErrorEventArgs args = new ErrorEventArgs(e);
				this.RaiseError(args);
				if (args.Handled && args.Continue)
					success = true;
			}
			return success;
		}

		internal bool CommitCurrentEdit(bool keepEditing)
		{
			bool success = true;
			if (boundRowSource != null)
			{
				if (!this.HasPendingChanges())
				{
					viewManager.ActiveView.TryExitEdit(keepEditing, false);
					if (isAddingNew)
						this.CancelPendingInsert();
				}
				else
				{
					success = viewManager.ActiveView.TryExitEdit(keepEditing, false) || PendingCellCount > 1;
					if (success)
					{
						inBeforeEvent = true;
						CancelEventArgs cea = new CancelEventArgs();
						OnBeforeUpdate(cea);
						inBeforeEvent = false;
						if (cea.Cancel)
							return false;
						bool needNewRec = isAddingNew;

						if (editingObject != null)
						{
							IEditableObject editable = editingObject as IEditableObject;
							if (editable != null)
							{
								editable.EndEdit();
							}
							editingObject = null;
						}

						if (!CommitDataSource())
						{
							return false;
						}
						OnAfterUpdate(EventArgs.Empty);
						viewManager.ScrollRowIntoView(boundRowSource.Position);
						if (!keepEditing & needNewRec)
						{
							CalcTable?.Rows.Add(CalcTable.NewRow());
							OnAfterInsert(EventArgs.Empty);
						}
						isAddingNew = false;
						pendingCellValues.Clear();
					}
				}
			}
			return success;
		}

		internal bool MoveToRowAndCommit(int row)
		{
			bool success = false;
			bool inserted = false;
			bool fireAfterUpdate = false;
			try
			{
				if (boundRowSource == null)
					return false;
				if (isAddingNew)
				{
					if (!this.HasPendingChanges())
					{
						this.CancelPendingInsert();
					}
					else if (!insertCommitted)
					{
						CancelEventArgs cea = new CancelEventArgs();
						OnBeforeUpdate(cea);
						if (cea.Cancel)
							return false;
						insertCommitted = true;
						inserted = true;
						fireAfterUpdate = true;
					}
				}
				else if (this.HasPendingChanges())
				{
					inBeforeEvent = true;
					CancelEventArgs cea = new CancelEventArgs();
					OnBeforeUpdate(cea);
					inBeforeEvent = false;
					if (cea.Cancel)
						return false;
					fireAfterUpdate = true;
					if (row >= this.CursorKind())
					{
						suppressRowUpdate = true;
						if (this.HasPendingChanges())
							boundRowSource.EndEdit();
						suppressRowUpdate = false;
						OnAfterUpdate(EventArgs.Empty);
						success = true;
						pendingCellValues.Clear();
					}
				}
				else
				{
					success = true;
				}

				if (row < this.CursorKind())
				{
					success = true;
					if (boundRowSource.Position != row)
					{
						suppressRowUpdate = true;
						this.CaptureCurrentRow(row);
						if (this.HasPendingChanges())
						{
							if (!CommitDataSource())
							{
								suppressRowUpdate = false;
								return false;
							}
							pendingCellValues.Clear();
						}
						suppressRowUpdate = false;
						if (boundRowSource.List.Count <= row)
							return false;
						this.RestoreRowPosition(row);
					}
					if (fireAfterUpdate)
						OnAfterUpdate(EventArgs.Empty);
					if (inserted)
					{
						CalcTable?.Rows.Add(CalcTable.NewRow());
						OnAfterInsert(EventArgs.Empty);
					}
				}
				else if (inserted)
				{
					if (!CommitDataSource())
						return false;
					if (fireAfterUpdate)
						OnAfterUpdate(EventArgs.Empty);

					CalcTable?.Rows.Add(CalcTable.NewRow());
					OnAfterInsert(EventArgs.Empty);
					pendingCellValues.Clear();
					isAddingNew = false;
					success = true;
				}
			}
			catch (Exception excp)
			{
				ErrorEventArgs args = new ErrorEventArgs(excp);
				this.RaiseError(args);
				success = false;
				if (args.Handled && args.Continue)
					success = true;
			}
			finally
			{
				insertCommitted = false;
			}
			return success;
		}

		private bool CommitChildRow(int[] itemsPath, int itemsPath_length)
		{
			bool success = false;
			IBindingList active = GetBindingListForPath(itemsPath, itemsPath_length);
			try
			{
				if (active != null)
				{
					bool fireAfterUpdate = false;
					if (this.HasPendingChanges())
					{
						CancelEventArgs cea = new CancelEventArgs();
						OnBeforeUpdate(cea);
						if (cea.Cancel)
							return false;
						if (editingObject != null)
						{
							IEditableObject editable = editingObject as IEditableObject;
							if (editable != null)
							{
								editable.EndEdit();
							}
							editingObject = null;
						}
						pendingCellValues.Clear();
						fireAfterUpdate = true;
					}
					if (fireAfterUpdate)
						OnAfterUpdate(EventArgs.Empty);
					success = true;
				}
			}
			catch (Exception excp)
			{
				ErrorEventArgs args = new ErrorEventArgs(excp);
				this.RaiseError(args);
				success = false;
				if (args.Handled && args.Continue)
					success = true;
			}
			return success;
		}

		internal bool CommitRowChange(int[] itemsPath, int itemsPath_length)
		{
			if (boundRowSource == null)
				return false;
			bool retBool = false;
			if (boundRowSource.Position != itemsPath[0])
			{
				if (itemsPath_length > 0)
					retBool = this.CommitChildRow(itemsPath, itemsPath_length);
				else
					retBool = true;
				if (retBool)
					retBool = this.MoveToRowAndCommit(itemsPath[0]);
			}
			else if (itemsPath_length == 0)
			{
				retBool = true;
			}
			if (itemsPath_length > 0)
				retBool = this.CommitChildRow(itemsPath, itemsPath_length);
			return retBool;
		}

		internal IBindingListView GetBindingListView()
		{
			IBindingListView view = null;
			if (boundRowSource != null)
				view = boundRowSource.List as IBindingListView;
			return view;
		}

		private BindingSource GetBindingSource()
		{
			BindingSource source = null;
			if (boundRowSource != null)
				source = boundRowSource.List as BindingSource;
			return source;
		}

		private C1.Data.IC1DataView GetLateBoundDataView()
		{
			if (boundRowSource == null)
				return null;
			return C1.Data.LateBindingIC1DataView.GetDataView(boundRowSource.List);
		}

		private C1.Data.IC1DataView GetLateBoundDataViewForPath(int[] itemsPath, int itemsPath_length)
		{
			IBindingList list = GetBindingListForPath(itemsPath, itemsPath_length);
			if (list == null)
				return null;
			return C1.Data.LateBindingIC1DataView.GetDataView(list);
		}

		internal DataView GetDataView()
		{
			DataView view = null;
			if (boundRowSource != null)
				view = boundRowSource.List as DataView;
			return view;
		}

		private DataView GetDataViewForPath(int[] itemsPath, int itemsPath_length)
		{
			DataView view = null;
			IBindingList list = GetBindingListForPath(itemsPath, itemsPath_length);
			if (list != null)
				view = list as DataView;
			return view;
		}

		internal void RefreshCurrentRow()
		{
			if (boundRowSource != null)
				this.CaptureCurrentRow(boundRowSource.Position);
		}

		internal void CaptureCurrentRow(int row)
		{
			if (!currentRowState.isTracking || boundRowSource.List.Count == 0)
				return;
			currentRowState.trackedRow = boundRowSource.List[row];
			if (currentRowState.trackedRow is DataRowView)
				currentRowState.trackedRow = ((DataRowView)currentRowState.trackedRow).Row;
		}

		internal void RestoreCurrentRow()
		{
			if (boundRowSource != null)
				this.RestoreRowPosition(boundRowSource.Position);
		}

		internal bool IsRestoringRow
		{
			get
			{
				return restoringRow;
			}
		}

		internal void RestoreRowPosition(int row)
		{
			restoringRow = true;
			try
			{
				if (boundRowSource.List.Count == 0)
					return;
				if (!currentRowState.isTracking)
				{
					boundRowSource.Position = row;
					return;
				}
				bool isRowView = false;
				object item = boundRowSource.List[row];
				if (item is DataRowView)
				{
					isRowView = true;
					item = ((DataRowView)item).Row;
				}
				if (currentRowState.trackedRow.Equals(item))
				{
					boundRowSource.Position = row;
					return;
				}
				int count = boundRowSource.Count;
				IList list = boundRowSource.List;
				for (row = 0; row < count; row++)
				{
					if (isRowView)
						item = ((DataRowView)list[row]).Row;
					if (currentRowState.trackedRow.Equals(item))
					{
						if (boundRowSource.Position != row)
						{
							boundRowSource.Position = row;
							return;
						}
						viewManager.NavigateToRow(row, true, false);
						return;
					}
				}
			}
			finally
			{
				restoringRow = false;
			}
		}

		internal virtual bool CanSkipRowChange()
		{
			return false;
		}

		internal string FilterText
		{
			get
			{
				return currentFilter;
			}
		}

		internal bool CanSortNow()
		{
			return bindingList != null && bindingList.SupportsSorting && sortEnabled;
		}

		internal void ToggleSortDirection(C1DataColumn column)
		{
			SortDirEnum direction = column.sortDirection;
			if (direction == SortDirEnum.None || direction == SortDirEnum.Descending)
			{
				column.sortDirection = SortDirEnum.Ascending;
				return;
			}
			column.sortDirection = SortDirEnum.Descending;
		}

		internal void SortByColumn(C1DataColumn column)
		{
			if (this.CanSortNow() && column.propertyDescriptor != null)
			{
				string sortText;
				if (column.Level == 0)
				{
					this.RefreshCurrentRow();
					try
					{
						this.CommitCurrentEdit(true);
					}
					catch (Exception ex)
					{
						ErrorEventArgs args = new ErrorEventArgs(ex);
						this.RaiseError(args);
						if (args.Handled && !args.Continue)
							return;
					}
					bindingList.ApplySort(column.propertyDescriptor, column.sortDirection == SortDirEnum.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
					this.RestoreCurrentRow();
					sortText = column.DataField;
					if (column.sortDirection != SortDirEnum.Ascending)
						sortText += " Desc";
					OnAfterSort(new FilterEventArgs(sortText));
					return;
				}

				ArrayList staleKeys = new ArrayList();
				foreach (string key in bindingListCache.Keys)
				{
					string[] parts = key.Split(new char[] { ',' });
					if (parts.Length == column.Level)
					{
						IBindingList list = (IBindingList)bindingListCache[key];
						if (list.SupportsSorting)
							list.ApplySort(column.propertyDescriptor, column.sortDirection == SortDirEnum.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
					}
					else if (parts.Length > column.Level)
					{
						staleKeys.Add(key);
					}
				}
				foreach (string key in staleKeys)
				{
					bindingListCache.Remove(key);
				}
				sortText = column.DataField;
				if (column.sortDirection != SortDirEnum.Ascending)
					sortText += " Desc";
				OnAfterSort(new FilterEventArgs(sortText));
			}
		}

		internal void SortChildColumn(int[] itemsPath, C1DataColumn column)
		{
			if (column.propertyDescriptor != null)
			{
				IBindingList list = this.GetBindingListForPath(itemsPath, column.Level);
				if (list != null)
				{
					if (list.SupportsSorting)
						list.ApplySort(column.propertyDescriptor, column.sortDirection == SortDirEnum.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
					OnAfterSort(new FilterEventArgs(""));
				}
			}
		}

		internal void SortByDescriptions(ListSortDescriptionCollection sorts)
		{
			try
			{
				if (!applyingSort)
				{
					applyingSort = true;
					IBindingListView view = this.GetBindingListView();
					if (view != null && view.SupportsAdvancedSorting)
						view.ApplySort(sorts);
					string sortText = SortDescriptionFormatter.Format(sorts);
					OnSort(new FilterEventArgs(sortText));
					OnAfterSort(new FilterEventArgs(sortText));
				}
			}
			finally
			{
				applyingSort = false;
			}
		}

		internal void SortByExpression(string sort)
		{
			if (sortEnabled)
			{
				try
				{
					this.RefreshCurrentRow();
					BindingSource source = this.GetBindingSource();
					if (source != null)
					{
						source.Sort = sort;
						OnAfterSort(new FilterEventArgs(sort));
						this.RestoreCurrentRow();
						return;
					}
					DataView dataView = this.GetDataView();
					if (dataView != null)
					{
						dataView.Sort = sort;
						OnAfterSort(new FilterEventArgs(sort));
						this.RestoreCurrentRow();
						return;
					}
					C1.Data.IC1DataView lateView = this.GetLateBoundDataView();
					if (lateView != null)
					{
						lateView.SetSort(sort);
						lateView.Refresh();
						OnAfterSort(new FilterEventArgs(sort));
						this.RestoreCurrentRow();
						return;
					}
				}
				catch (Exception ex)
				{
					ErrorEventArgs args = new ErrorEventArgs(ex);
					this.RaiseError(args);
					return;
				}
			}
			OnSort(new FilterEventArgs(sort));
		}

		internal void DisableFilterEvents()
		{
			raiseFilterEvents = false;
		}

		internal void EnableFilterEvents()
		{
			raiseFilterEvents = true;
		}

		internal void ClearFilter()
		{
			this.ApplyFilter("");
		}

		internal void ClearSortDirections()
		{
			bool changed = false;
			foreach (C1DataColumn dc in columnCollection)
			{
				if (dc.SortDirection != SortDirEnum.None)
				{
					dc.SortDirection = SortDirEnum.None;
					changed = true;
				}
			}
			if (changed)
				this.SortByExpression("");
		}

		internal void ReapplySorts()
		{
			foreach (C1DataColumn dc in columnCollection)
			{
				if (dc.SortDirection != SortDirEnum.None)
					this.SortByColumn(dc);
			}
		}

		private bool HasFilter()
		{
			return currentFilter != "";
		}

		private void ApplyDefaultFilter()
		{
			this.ApplyFilter(this.DefaultFilterText);
		}

		internal virtual string DefaultFilterText
		{
			get
			{
				return "";
			}
		}

		private bool HasDefaultFilter()
		{
			return this.DefaultFilterText != "";
		}

		internal void ApplyFilter(string filter)
		{
			bool setWaitCursor = Cursor.Current == Cursors.Default;
			if (setWaitCursor)
				Cursor.Current = Cursors.WaitCursor;
			if (filterEnabled)
			{
				currentFilter = filter;
				try
				{
					IBindingListView view = this.GetBindingListView();
					if (view != null && view.SupportsFiltering)
					{
						view.Filter = filter;
						if (raiseFilterEvents)
							OnAfterFilter(new FilterEventArgs(filter));
						if (setWaitCursor)
							Cursor.Current = Cursors.Default;
						return;
					}
					DataView dataView = this.GetDataView();
					if (dataView != null)
					{
						dataView.RowFilter = filter;
						if (raiseFilterEvents)
							OnAfterFilter(new FilterEventArgs(filter));
						if (setWaitCursor)
							Cursor.Current = Cursors.Default;
						return;
					}
					C1.Data.IC1DataView lateView = this.GetLateBoundDataView();
					if (lateView != null)
					{
						lateView.SetRowFilter(filter);
						lateView.Refresh();
						if (raiseFilterEvents)
							OnAfterFilter(new FilterEventArgs(filter));
						if (setWaitCursor)
							Cursor.Current = Cursors.Default;
						return;
					}
				}
				catch (Exception ex)
				{
					ErrorEventArgs args = new ErrorEventArgs(ex);
					this.RaiseError(args);
					if (setWaitCursor)
						Cursor.Current = Cursors.Default;
					return;
				}
			}
			if (raiseFilterEvents)
				OnFilter(new FilterEventArgs(filter));
			if (setWaitCursor)
				Cursor.Current = Cursors.Default;
		}

		internal void ApplyChildFilter(int[] itemsPath, int itemsPath_length, string filter)
		{
			if (!filterEnabled)
				return;
			bool setWaitCursor = Cursor.Current == Cursors.Default;
			if (setWaitCursor)
				Cursor.Current = Cursors.WaitCursor;
			currentFilter = filter;
			try
			{
				DataView dataView = this.GetDataViewForPath(itemsPath, itemsPath_length);
				if (dataView != null)
				{
					dataView.RowFilter = filter;
					if (raiseFilterEvents)
						OnAfterFilter(new FilterEventArgs(filter));
					if (setWaitCursor)
						Cursor.Current = Cursors.Default;
					return;
				}
				C1.Data.IC1DataView lateView = this.GetLateBoundDataViewForPath(itemsPath, itemsPath_length);
				if (lateView != null)
				{
					lateView.SetRowFilter(filter);
					lateView.Refresh();
					if (raiseFilterEvents)
						OnAfterFilter(new FilterEventArgs(filter));
					if (setWaitCursor)
						Cursor.Current = Cursors.Default;
					return;
				}
			}
			catch (Exception ex)
			{
				ErrorEventArgs args = new ErrorEventArgs(ex);
				this.RaiseError(args);
				if (setWaitCursor)
					Cursor.Current = Cursors.Default;
				return;
			}
			if (setWaitCursor)
				Cursor.Current = Cursors.Default;
		}

		internal C1DataColumn GetColumnAt(int index)
		{
			return columnCollection[index];
		}

		internal int CursorKind()
		{
			int count = 0;
			if (showHeadersOnly || this.IsInDesignMode())
				count = 2;
			else if (!this.DesignMode && boundRowSource != null)
				count = boundRowSource.List.Count;
			return count;
		}

		internal int GetRowIndexLimit()
		{
			if (allowAddNew && isAddingNew)
				return viewManager.ActiveView.RowCount2 - 1;
			return viewManager.ActiveView.RowCount2;
		}

		/// <summary>
		/// Gets a value indicating whether the grid can create splits.
		/// </summary>
		protected internal virtual bool canCreateSplits()
		{
			return false;
		}

		internal virtual string GetSortString()
		{
			return "";
		}

		internal virtual ListSortDescriptionCollection GetSortDescriptions()
		{
			return null;
		}

		/// <summary>
		/// Gets the current position in the bound list.
		/// </summary>
		protected internal int RowPosition
		{
			get
			{
				if (useFixedRowPosition)
					return fixedRowPosition;
				if (boundRowSource == null)
					return 0;
				return boundRowSource.Position;
			}
		}

		/// <summary>
		/// Returns the data value of a cell.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object GetData(int row, C1DataColumn dc, int originalRow = -1)
		{
			if (showHeadersOnly)
			{
				if (row != 0)
					return dc.DataField;
				return dc.Caption;
			}
			if (this.IsInDesignMode())
				return "";
			if (boundRowSource != null)
			{
				int[] path = new int[1];
				path[0] = row;
				return GetData(path, dc, originalRow);
			}
			return string.Empty;
		}

		internal object GetCellValueByDescriptor(int row, PropertyDescriptor descriptor)
		{
			if (boundRowSource == null || dataSource == null)
				return "";
			if (row < 0 || row > boundRowSource.List.Count - 1)
				return "";
			object item = boundRowSource.List[row];
			if (item != null)
				return descriptor.GetValue(item);
			return "";
		}

		internal virtual object GetData(int[] path, C1DataColumn column, int originalRow = -1)
		{
			if (showHeadersOnly)
			{
				if (path[0] != 0)
					return column.DataField;
				return column.Caption;
			}
			if (this.IsInDesignMode())
				return "";
			if (boundRowSource == null || dataSource == null)
				return "";
			object item;
			if (path[0] < 0 || path[0] > boundRowSource.List.Count - 1)
			{
				string value = "";
				if (column.ColumnType == typeof(bool) || column.ValueItems.Translate && column.ValueItems.Presentation == PresentationEnum.CheckBox)
				{
					if (!string.IsNullOrEmpty(column.DefaultValue))
						value = column.DefaultValue;
				}
				return value;
			}
			if (column.DataField.Length == 0)
			{
				UnboundColumnFetchEventArgs args = new UnboundColumnFetchEventArgs(originalRow != -1 ? originalRow : path[0], columnCollection.IndexOf(column), column);
				this.RaiseUnboundColumnFetch(args);
				return args.Value;
			}
			if (column.propertyDescriptor == null || failedProperties.Contains(column.propertyDescriptor.Name))
				return "";
			item = boundRowSource.List[path[0]];
			if (item != null)
			{
				try
				{
					if (column.Level == 0)
						return column.propertyDescriptor.GetValue(item);
				}
				catch
				{
					if (logUnboundErrors)
						failedProperties.Add(column.propertyDescriptor.Name);
					return "";
				}
				IBindingList list = this.GetCachedBindingList(path, column.Level, true);
				if (list != null && list.Count > path[column.Level])
				{
					item = list[path[column.Level]];
					return column.propertyDescriptor.GetValue(item);
				}
			}
			return "";
		}

		/// <summary>
		/// Returns the display value of a cell.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object GetDisplayData(int row, C1DataColumn dc, int originalRow = -1)
		{
			object value = GetData(row, dc, originalRow);
			if (value != null)
				return value;
			return "";
		}

		internal virtual object GetDisplayData(int row, int[] path, C1DataColumn column)
		{
			object value = GetData(path, column, -1);
			if (value != null)
				return value;
			return "";
		}

		/// <summary>
		/// Returns the display value of the column in the current row.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object GetDisplayData(C1DataColumn dc)
		{
			object value = GetData(dc);
			if (value != null)
				return value;
			return "";
		}

		internal virtual object GetData(C1DataColumn column)
		{
			int row = column.Level == 0 ? RowPosition : viewManager.ActiveView.CurrentRow;
			return GetData(row, column, -1);
		}

		internal void CacheCellOriginal(C1DataColumn column)
		{
			if (boundRowSource != null)
			{
				int[] path = new int[1];
				path[0] = RowPosition;
				this.CacheCellValue(path, column);
			}
		}

		internal void CacheCellValue(int[] path, C1DataColumn column)
		{
			if (immediateCommit || boundRowSource == null)
				return;
			if (!pendingCellValues.Contains(column))
			{
				int row = RowPosition;
				object value = GetData(path, column, -1);
				pendingCellValues.Add(column, value);
				viewManager.ReplaceColumn(row, column);
			}
			if (notifyChange)
				OnChange(EventArgs.Empty);
			notifyChange = true;
		}

		internal bool HasPendingChanges()
		{
			return pendingCellValues.Count > 0;
		}

		internal bool IsCellPending(C1DataColumn column)
		{
			return pendingCellValues.Count > 0 && pendingCellValues.Contains(column);
		}

		internal virtual void CancelCellEdit(C1DataColumn column)
		{
			if (pendingCellValues.Count > 0)
			{
				if (pendingCellValues.Contains(column))
				{
					object original = pendingCellValues[column];
					pendingCellValues.Remove(column);
					if (pendingCellValues.Count == 0)
					{
						if (isAddingNew)
							this.CancelPendingInsert();
						else
							boundRowSource.CancelEdit();
						pendingCellValues.Clear();
					}
					else
					{
						this.SetCellValue(column, original, false);
					}
					viewManager.ScrollRowIntoView(RowPosition);
					viewManager.ReplaceColumn(RowPosition, column);
					return;
				}
				if (isAddingNew)
				{
					this.CancelPendingInsert();
					return;
				}
			}
			else if (isAddingNew)
			{
				this.CancelPendingInsert();
			}
		}

		internal virtual bool SetCellValue(C1DataColumn column, object value)
		{
			return this.SetCellValue(column, value, true);
		}

		internal static bool IsEmptyValue(object value)
		{
			if (value == null || value == Convert.DBNull)
				return true;
			if (value is string && ((string)value).Length == 0)
				return true;
			return false;
		}

		private bool IsPercentFormat(C1DataColumn column)
		{
			if (!string.IsNullOrEmpty(column.NumberFormat) && column.NumberFormat.StartsWith("p", StringComparison.InvariantCultureIgnoreCase))
			{
				int digits;
				if (column.NumberFormat.Length == 1 || int.TryParse(column.NumberFormat.Substring(1), out digits))
					return true;
			}
			return false;
		}

		private object AppendPercentSign(C1DataColumn column, object value)
		{
			object result = value;
			if (this.IsPercentFormat(column) && value is string && !((string)value).Contains("%"))
				result = (string)value + "%";
			return result;
		}

		internal bool WriteCellValue(object item, C1DataColumn column, object value, bool cache, int[] path)
		{
			if (value == null)
				value = Convert.DBNull;
			value = this.AppendPercentSign(column, value);
			try
			{
				suppressEditEvents = true;
				IEditableObject editable = item as IEditableObject;
				if (editable != null)
					editable.BeginEdit();
				bool assigned = false;
				if (column.propertyDescriptor != null)
				{
					if (column.ColumnType != typeof(object) && !value.GetType().Equals(column.ColumnType) && !value.Equals(Convert.DBNull))
					{
						try
						{
							if (column.ColumnType == typeof(Guid) && value.GetType() == typeof(string))
								value = new Guid((string)value);
							else
								value = ValueHelper.ConvertValue(value, column.ColumnType, CultureInfo.CurrentCulture);
						}
						catch (Exception convertError)
						{
							if (IsEmptyValue(value))
							{
								value = Convert.DBNull;
							}
							else
							{
								try
								{
									column.propertyDescriptor.SetValue(item, value);
									assigned = true;
								}
								catch (Exception)
								{
									value = ValueHelper.ConvertToType(value, column.propertyDescriptor.PropertyType);
									if (value == null)
										throw convertError;
								}
							}
						}
					}
					if (!assigned)
						column.propertyDescriptor.SetValue(item, value);
					if (editable != null && !rowAddedExternally)
					{
						if (this.HasPendingChanges())
						{
							if (immediateCommit && viewManager.ActiveView.CurrentRow != path[0])
								editable.EndEdit();
						}
						else if (immediateCommit)
						{
							editable.EndEdit();
						}
					}
				}
				else
				{
					UnboundColumnFetchEventArgs args = new UnboundColumnFetchEventArgs(path[0], columnCollection.IndexOf(column), column, value.ToString());
					this.RaiseUnboundColumnUpdated(args);
				}
				if (cache)
					this.CacheCellValue(path, column);
				suppressEditEvents = false;
			}
			catch (Exception ex)
			{
				suppressEditEvents = false;
				ErrorEventArgs args = new ErrorEventArgs(ex);
				this.RaiseError(args);
				if (args.Handled && args.Continue)
					return true;
				return false;
			}
			return true;
		}

		internal virtual bool SetCellValue(C1DataColumn column, object value, bool cache)
		{
			if (boundRowSource != null && boundRowSource.List.Count > 0)
			{
				int[] path = new int[1];
				path[0] = boundRowSource.Position;
				object item = boundRowSource.List[path[0]];
				bool success = this.WriteCellValue(item, column, value, cache, path);
				if (success)
					viewManager.ScrollRowIntoView(path[0]);
				return success;
			}
			return true;
		}

		internal virtual bool SetCellValue(int[] path, C1DataColumn column, object value)
		{
			if (boundRowSource == null)
				return true;
			object item = boundRowSource.List[path[0]];
			if (item != null)
			{
				if (column.Level == 0)
					return this.WriteCellValue(item, column, value, true, path);
				IBindingList list = this.GetBindingListForPath(path, column.Level);
				if (list != null)
				{
					editingObject = list[path[column.Level]];
					return this.WriteCellValue(editingObject, column, value, true, path);
				}
				DataRowView rowView = item as DataRowView;
				if (rowView != null)
				{
					try
					{
						DataRow[] rows = rowView.Row.GetChildRows(((PropertyDescriptor)relatedDescriptors[0]).Name);
						for (int i = 1; i < column.Level; i++)
						{
							rows = rows[path[i]].GetChildRows(((PropertyDescriptor)relatedDescriptors[i]).Name);
						}
						if (rows.Length != 0)
						{
							rows[path[column.Level]][column.DataField] = value;
							return true;
						}
					}
					catch (Exception ex)
					{
						ErrorEventArgs args = new ErrorEventArgs(ex);
						this.RaiseError(args);
						if (args.Handled && args.Continue)
							return true;
						return false;
					}
				}
				else
				{
					return true;
				}
			}
			return false;
		}

		internal bool DeleteSelectedRow()
		{
			if (selectedRows.Count != 1)
				return false;
			int[] path = new int[1];
			path[0] = selectedRows[0];
			return this.DeleteRows(path, 0);
		}

		internal bool DeleteRows(int[] path, int level)
		{
			bool success = true;
			if (boundRowSource != null)
			{
				if (!allowDeleteRows)
					return false;
				if (boundRowSource.List.Count > 0)
				{
					CancelEventArgs cea = new CancelEventArgs();
					OnBeforeDelete(cea);
					if (cea.Cancel)
						return false;
					viewManager.ActiveView.FinishCellEdit();
					bool wasAdding = isAddingNew;
					boundRowSource.CancelEdit();
					pendingCellValues.Clear();
					if (!wasAdding)
					{
						try
						{
							if (level == 0)
							{
								boundRowSource.RemoveItemAt(path[0]);
							}
							else
							{
								object item = boundRowSource.List[path[0]];
								if (item != null)
								{
									DataRowView rowView = item as DataRowView;
									if (rowView != null)
									{
										DataRow[] rows = rowView.Row.GetChildRows(((PropertyDescriptor)relatedDescriptors[0]).Name);
										for (int i = 1; i < level; i++)
										{
											rows = rows[path[i]].GetChildRows(((PropertyDescriptor)relatedDescriptors[i]).Name);
										}
										if (rows.Length != 0)
											rows[path[level]].Delete();
									}
								}
							}
							// CalcTable rows mirror top-level list rows, so the matching row is
							// removed from it too.
							if (CalcTable != null && level == 0)
							{
								CalcTable.Rows.RemoveAt(path[0]);
							}
							OnAfterDelete(EventArgs.Empty);
						}
						catch (Exception ex)
						{
							success = false;
							ErrorEventArgs args = new ErrorEventArgs(ex);
							this.RaiseError(args);
							if (args.Handled && args.Continue)
								success = true;
							return success;
						}
					}
					isAddingNew = false;
				}
			}
			return success;
		}

		/// <summary>
		/// Adds a new record to the bound list.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool AddNewRec()
		{
			if (boundRowSource != null && allowAddNew)
			{
				inBeforeEvent = true;
				CancelEventArgs cea = new CancelEventArgs();
				OnBeforeInsert(cea);
				inBeforeEvent = false;
				if (cea.Cancel)
					return false;
				try
				{
					boundRowSource.AddNew();
					isAddingNew = true;
					On_AddNew(EventArgs.Empty);
					foreach (C1DataColumn dc in columnCollection)
					{
						if (dc.DefaultValue != null && dc.DefaultValue.Length > 0)
						{
							this.CacheCellOriginal(dc);
							this.SetCellValue(dc, dc.DefaultValue, false);
						}
					}
				}
				catch (Exception ex)
				{
					ErrorEventArgs args = new ErrorEventArgs(ex);
					this.RaiseError(args);
					if (args.Handled && args.Continue)
						return true;
					return false;
				}
			}
			return true;
		}

		internal void CancelPendingInsert()
		{
			if (allowAddNew && isAddingNew)
			{
				try
				{
					boundRowSource.CancelEdit();
				}
				catch
				{
				}
				isAddingNew = false;
			}
		}

		internal C1.Win.GaldaTia.Util.GridLines GetGridLines()
		{
			return gridLines;
		}

		internal bool HasBorderDrawn
		{
			get
			{
				return hadFocusOnMouseDown;
			}
		}

		internal int GetColumnCount()
		{
			return relatedDescriptors.Count;
		}

		internal int GetChildRowCount(int[] path, int level)
		{
			IBindingList list = this.GetCachedBindingList(path, level, true);
			if (list == null)
				return 0;
			return list.Count;
		}

		internal bool IsInDesignMode()
		{
			return this.DesignMode;
		}

		internal void ScrollColumns(int columns, int rows)
		{
			View view = viewManager.ActiveView;
			if (rows != 0)
			{
				int first = view.GetFirstVisibleRow();
				first = Math.Max(0, first + rows);
				if (first > this.CursorKind())
					first = this.CursorKind();
				view.ScrollRowIntoView2(first);
			}
			if (columns != 0)
			{
				int target;
				if (columns > 0)
				{
					int lastVisible = view.GetLastVisibleColumn(false);
					int lastColumn = view.FindPrevVisibleColumn(view.ColumnCount - 1);
					if (lastVisible == lastColumn && !view.IsColumnOutOfView(lastVisible))
						return;
					if (columns + view.GetFirstVisibleColumn(false) > view.FindPrevVisibleColumn(view.ColumnCount - 1))
						target = -1;
					else
						target = view.FindFirstVisibleColumn(view.GetFirstVisibleColumn(false) + columns);
				}
				else if (view.GetFirstVisibleColumn(false) == view.FindFirstVisibleColumn(0))
				{
					target = -1;
				}
				else
				{
					target = view.FindPrevVisibleColumn(view.GetFirstVisibleColumn(false) + columns);
				}
				if (target >= 0)
				{
					view.ScrollColumnIntoView(target);
					return;
				}
				throw new Exception(DesignStrings.InvalidColumnOffset);
			}
		}

		internal void RebuildColumnLayout(bool keepColumns)
		{
			selectedColumns.Clear();
			selectedRows.Clear();
			int rows = 0;
			if (boundRowSource != null)
				rows = boundRowSource.List.Count;
			if (this.IsInDesignMode())
				rows = 2;
			if (keepColumns)
			{
				this.BuildRelations(0, null, null);
				viewManager.SetRowIndex(rows);
			}
			else
			{
				columnCollection.Clear();
				PropertyDescriptorCollection pdc = boundRowSource.GetItemProperties();
				this.CreateColumns(pdc);
				viewManager.ForwardColumnsChanged(columnCollection);
				viewManager.SetRowIndex(rows);
			}
			viewManager.ReselectCurrentRow();
			viewManager.ClearEditState();
			Invalidate();
		}

		internal void RefreshColumnLayout()
		{
			if (columnLayoutState == LayoutEnum.Modified || layoutDirty)
			{
				this.BuildRelations(0, null, null);
				viewManager.ForwardColumnsChanged(columnCollection);
				viewManager.SetRowIndex(boundRowSource.List.Count);
				viewManager.ClearEditState();
				Invalidate();
				return;
			}
			if (columnLayoutState == LayoutEnum.None)
			{
				columnCollection.Clear();
				PropertyDescriptorCollection pdc = boundRowSource.GetItemProperties();
				this.CreateColumns(pdc);
				viewManager.ForwardColumnsChanged(columnCollection);
				viewManager.ClearEditState();
				Invalidate();
			}
		}

		internal void RefreshRendererSet()
		{
			if (ThemedRenderer.IsSupported)
			{
				if (rendererHelper != null)
					rendererHelper.ReleaseResources();
				ThemedRenderer.TryCreate(this, ref rendererHelper);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the border for the control.
		/// </summary>
		[DefaultValue(BorderStyle.FixedSingle)]
		[C1Category("Appearance")]
		[C1Description("Frame.BorderStyle", "Gets or sets the border for the control.")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		public BorderStyle BorderStyle
		{
			get
			{
				return borderStyleValue;
			}
			set
			{
				if (value != borderStyleValue)
				{
					borderStyleValue = value;
					RecreateHandle();
					this.UpdateLayoutState();
				}
			}
		}

		/// <summary>
		/// Gets or sets the border color for the control.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("Frame.BorderColor", "Gets or sets the border color for the control.")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[MergableProperty(true)]
		public Color BorderColor
		{
			get
			{
				if (!borderColorValue.IsEmpty)
					return borderColorValue;
				return SystemColors.WindowFrame;
			}
			set
			{
				if (borderColorValue != value)
				{
					borderColorValue = value;
					Invalidate();
					if (Parent != null)
						Parent.Invalidate(Bounds, true);
					OnBorderColorChanged(EventArgs.Empty);
				}
			}
		}

		internal bool ShouldSerializeBorderColor()
		{
			return !borderColorValue.IsEmpty && borderColorValue != SystemColors.WindowFrame;
		}

		/// <summary>
		/// Resets the border color to its default value.
		/// </summary>
		protected void ResetBorderColor()
		{
			BorderColor = SystemColors.WindowFrame;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the InactiveStyle is applied to the grid when it loses focus.
		/// </summary>
		[C1Category("Behavior")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		[DefaultValue(false)]
		[C1Description("Frame.AllowInactiveStyle", "Gets or sets a value indicating whether the InactiveStyle is applied to the grid when it loses focus.")]
		public bool AllowInactiveStyle
		{
			get
			{
				return allowInactiveStyle;
			}
			set
			{
				if (allowInactiveStyle != value)
				{
					allowInactiveStyle = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies if a user is allowed to sort columns.
		/// </summary>
		[C1Category("Behavior")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		[DefaultValue(true)]
		[C1Description("Frame.AllowSort", "Specifies if a user is allowed to sort columns.")]
		public bool AllowSort
		{
			get
			{
				return sortEnabled;
			}
			set
			{
				if (sortEnabled != value)
				{
					if (!value)
						this.ClearSortDirections();
					sortEnabled = value;
				}
			}
		}

		/// <summary>
		/// Specifies if the grid should automatically filter data in the filter bar.
		/// </summary>
		[DefaultValue(true)]
		[C1Category("Behavior")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		[C1Description("Frame.AllowFilter", "Specifies if the grid should automatically filter data in the filter bar.")]
		public bool AllowFilter
		{
			get
			{
				return filterEnabled;
			}
			set
			{
				if (filterEnabled != value)
				{
					if (!value && this.HasFilter())
					{
						this.ClearFilter();
						this.RaiseFilterChange(EventArgs.Empty);
					}
					filterEnabled = value;
					if (value && this.HasDefaultFilter())
					{
						this.ApplyDefaultFilter();
						this.RaiseFilterChange(EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Sets or retrieves the grid's caption text.
		/// </summary>
		[C1Category("Appearance")]
		[DefaultValue("")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		[C1Description("Frame.Caption", "Sets or retrieves the grid's caption text.")]
		public string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				if (caption != value)
				{
					caption = value;
					this.UpdateClientArea();
					viewManager.ResizeSplits(previousClientArea, clientArea);
					previousClientArea = clientArea;
					this.UpdateLayoutState();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Sets or retrieves the height of the caption.
		/// </summary>
		[C1Category("Appearance")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		[C1Description("Frame.CaptionHeight", "Sets or retrieves the height of the caption.")]
		public int CaptionHeight
		{
			get
			{
				return captionHeightPx;
			}
			set
			{
				if (captionHeightPx != value && value > -1)
				{
					captionHeightPx = value;
					this.UpdateClientArea();
					viewManager.ResizeSplits(previousClientArea, clientArea);
					previousClientArea = clientArea;
					this.UpdateLayoutState();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the caption height should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeCaptionHeight()
		{
			return !(captionHeightPx == this.MeasureStyleHeight(captionStyle));
		}

		/// <summary>
		/// Resets the caption height to its default value.
		/// </summary>
		protected void ResetCaptionHeight()
		{
			CaptionHeight = this.MeasureStyleHeight(captionStyle);
		}

		/// <summary>
		/// Sets/returns height of each row in the grid.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("Frame.RowHeight", "Sets/returns height of each row in the grid")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		public int RowHeight
		{
			get
			{
				return rowHeightPx;
			}
			set
			{
				if (value < 0)
					throw new ArgumentException(Strings.RowHeightMustBeNonNegative, "value");
				if (rowHeightPx != value)
					this.SetRowHeightInternal(value);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the row height should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeRowHeight()
		{
			return !(rowHeightPx == m_styleNormal.Font.Height + 2);
		}

		/// <summary>
		/// Gets or sets the sub-list of the data source that is bound to the grid.
		/// </summary>
		[C1Category("Data")]
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[C1Description("Frame.DataMember", "Gets or sets the sub-list of the data source that is bound to the grid")]
		public string DataMember
		{
			get
			{
				return dataMemberInfo.BindingMember;
			}
			set
			{
				BindingMemberInfo oldMember = dataMemberInfo;
				try
				{
					SetDataSource(dataSource, new BindingMemberInfo(value), false);
					this.SyncExpressionDataMember(BoolMode.Editor2);
					this.SyncExpressionDataMember(BoolMode.Calculated);
				}
				catch (Exception)
				{
					dataMemberInfo = oldMember;
				}
			}
		}

		/// <summary>
		/// The data source that is bound to the grid.
		/// </summary>
		[C1Category("Data")]
		[C1Description("Frame.DataSource", "The data source that is bound to the grid")]
		[DefaultValue((string)null)]
		[AttributeProvider(typeof(IListSource))]
		[RefreshProperties(RefreshProperties.Repaint)]
		public object DataSource
		{
			get
			{
				if (hideDataSource)
					return null;
				return dataSource;
			}
			set
			{
				DataSourceValidator.Validate(value);
				if (value != dataSource)
				{
					bool holdFields = layoutDirty;
					savedColumnIndex = viewManager.ActiveView.VisibleColumnCount2 == 0 ? -1 : viewManager.ActiveView.CurrentColumn;
					if (!this.DesignMode)
					{
						if (!layoutDirty)
							this.ClearAllColumns();
						else
							this.ClearFilterCaches();
					}
					SetDataSource(value, dataMemberInfo, false);
					savedColumnIndex = -1;
					if (value == null)
					{
						DataMember = "";
					}
					else if (holdFields)
					{
						this.BuildRelations(0, null, null);
						this.OnDataBound();
					}
					viewManager.ClearEditState();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies whether the control should use an off-screen buffer when painting to reduce flicker.
		/// </summary>
		[C1Description("Frame.DoubleBuffer", "Specifies whether the control should use an off-screen buffer when painting to reduce flicker.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DoubleBuffer
		{
			get
			{
				return GetStyle(ControlStyles.OptimizedDoubleBuffer);
			}
			set
			{
				SetStyle(ControlStyles.OptimizedDoubleBuffer, value);
			}
		}

		/// <summary>
		/// Controls the 3D look of headers and buttons.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("Frame.FlatStyle", "Controls the 3D look of headers and buttons")]
		[C1.Win.GaldaTia.Design.Layout]
		[DefaultValue(FlatModeEnum.System)]
		[Localizable(true)]
		public FlatModeEnum FlatStyle
		{
			get
			{
				return flatModeValue;
			}
			set
			{
				if (flatModeValue != value)
				{
					if (ThemedRenderer.IsSupported)
					{
						if (value == FlatModeEnum.System)
						{
							Bitmap expanded = (Bitmap)glyphs[GlyphType.Expanded];
							int width = expanded.Width;
							int height = expanded.Height;
							Bitmap openGlyph = new Bitmap(width, height);
							using (Graphics g = Graphics.FromImage(openGlyph))
							{
								rendererHelper.DrawTreeNode(g, new Rectangle(0, 0, width, height), true);
							}
							glyphs.SetDefaultGlyph(GlyphType.Expanded, openGlyph);
							Bitmap closedGlyph = new Bitmap(width, height);
							using (Graphics g = Graphics.FromImage(closedGlyph))
							{
								rendererHelper.DrawTreeNode(g, new Rectangle(0, 0, width, height), false);
							}
							glyphs.SetDefaultGlyph(GlyphType.Collapsed, closedGlyph);
						}
						else if (flatModeValue == FlatModeEnum.System)
						{
							this.LoadCollapsedGlyph();
							this.LoadExpandedGlyph();
						}
					}
					flatModeValue = value;
					switch (value)
					{
						case FlatModeEnum.Standard:
						case FlatModeEnum.System:
							headingStyle.Borders.BorderType = BorderTypeEnum.Raised;
							viewManager.ApplyFlatMode(value);
							break;
						case FlatModeEnum.Flat:
						case FlatModeEnum.Popup:
							headingStyle.Borders.BorderType = BorderTypeEnum.Flat;
							headingStyle.Borders.Left = 0;
							headingStyle.Borders.Top = 0;
							viewManager.ApplyFlatMode(value);
							break;
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the rows of the grid in unbound mode.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataRowCollection Rows
		{
			get
			{
				if (!this.IsInDesignMode() && IsBoundMode)
					throw new InvalidOperationException(Strings.NotSupportedWhenGridIsBound);
				if (unboundTable == null)
					return null;
				return unboundTable.Rows;
			}
		}

		/// <summary>
		/// Sets or retrieves how the grid scrolls when the scrollbar thumb is moved.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(true)]
		[C1Description("Frame.ScrollTrack", "Sets or retrieves how the grid scrolls when the scrollbar thumb is moved")]
		[C1.Win.GaldaTia.Design.Layout]
		[Localizable(true)]
		public bool ScrollTrack
		{
			get
			{
				return scrollTrack;
			}
			set
			{
				scrollTrack = value;
			}
		}

		/// <summary>
		/// Gets the glyphs used by the grid.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridGlyphs Glyphs
		{
			get
			{
				return glyphs;
			}
		}

		/// <summary>
		/// Gets or sets the serialized layout of the grid.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[C1.Win.GaldaTia.Design.PropBag]
		[C1.Win.GaldaTia.Design.Layout]
		public string PropBag
		{
			get
			{
				if (isLoadingProps || isDisposed)
					return string.Empty;
				return propertyBlob.Props;
			}
			set
			{
				if (!isLoadingProps && isInitialized && !this.DesignMode)
					throw new Exception(Strings.ThisPropertyNotAvailableAtRuntime);
				propertyBlob.Load(value);
				this.OnPropBagLoaded();
				viewManager.ClearEditState();
				Invalidate();
				propertyBlob = new C1.Win.GaldaTia.Design.Blob(this);
				UseCompatibleTextRendering = UseCompatibleTextRenderingDefault;
			}
		}

		/// <summary>
		/// Gets the images used by the grid layout.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[CollectionElementType(typeof(Image))]
		[C1.Win.GaldaTia.Design.Layout]
		public C1PropImagesCollection Images
		{
			get
			{
				return imageCollection;
			}
			set
			{
			}
		}

		/// <summary>
		/// Controls the height and width of Split Borders.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Category("Appearance")]
		[C1Description("Frame.SplitDividerSize", "Controls the height and width of Split Borders.")]
		[C1.Win.GaldaTia.Design.Layout]
		public Size SplitDividerSize
		{
			get
			{
				return splitDividerSize;
			}
			set
			{
				if (!splitDividerSize.Equals(value))
				{
					Size size = value;
					if (size.Height < 0 || size.Width < 0)
						throw new ArgumentOutOfRangeException(Strings.HeightOrWidthMustGreaterZero);
					splitDividerSize = value;
					viewManager.DistributeWidths();
					viewManager.DistributeHeights();
					viewManager.ClearEditState();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the split divider size should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeSplitDividerSize()
		{
			return !splitDividerSize.Equals(new Size(5, 5));
		}

		/// <summary>
		/// Gets the number of rows in the bound list.
		/// </summary>
		[Browsable(false)]
		public int RowCount
		{
			get
			{
				if (boundRowSource == null)
					return 0;
				return boundRowSource.List.Count;
			}
		}

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		[Bindable(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether Style information is applied from the datasource.
		/// </summary>
		[DefaultValue(true)]
		[C1Category("Appearance")]
		[C1Description("Frame.UseColumnStyles", "Gets or sets a value indicating whether Style information is applied from the datasource.")]
		public bool UseColumnStyles
		{
			get
			{
				return useColumnStyles;
			}
			set
			{
				if (useColumnStyles != value)
				{
					useColumnStyles = value;
					if (!this.DesignMode && boundRowSource != null)
					{
						for (int n = columnCollection.Count, i = 0; i < n; i++)
							columnCollection[i].RefreshStyles(value);
					}
				}
			}
		}

		/// <summary>
		/// Resets the visual style to its default value.
		/// </summary>
		protected virtual void ResetVisualStyle()
		{
			if (visualStyleSettings.UsesAmbientValue)
				return;
			this.VisualStyle = VisualStyle.Custom;
			visualStyleSettings.UpdateValue();
		}

		/// <summary>
		/// Gets a value indicating whether the visual style should be serialized.
		/// </summary>
		protected virtual bool ShouldSerializeVisualStyle()
		{
			return !visualStyleSettings.UsesAmbientValue;
		}

		/// <summary>
		/// Occurs when visual style property has been changed.
		/// </summary>
		[C1Category("Property Changed")]
		[C1Description("Frame.VisualStyleChanged", "Occurs when visual style property has been changed.")]
		public event EventHandler VisualStyleChanged;

		/// <summary>
		/// Raises the VisualStyleChanged event.
		/// </summary>
		protected virtual void OnVisualStyleChanged(EventArgs e)
		{
			VisualStyleChanged?.Invoke(this, e);
		}

		private void ApplyThemeSelectionColors(Color backColor)
		{
			if (!propertyBlob.NamedStyles["Selected"].HasAttribute(AttributeFlags.ForeColor))
				selectedStyle.ForeColor = m_styleNormal.ForeColor;
			if (!propertyBlob.NamedStyles["Selected"].HasAttribute(AttributeFlags.BackColor))
				selectedStyle.BackColor = backColor;
		}

		/// <summary>
		/// Gets or sets a value that determines the overall appearance of the control.
		/// </summary>
		[C1Description("Frame.VisualStyle", "Gets or sets a value that determines the overall appearance of the control.")]
		[Browsable(true)]
		[Category("Appearance")]
		public VisualStyle VisualStyle
		{
			get
			{
				if (renderer is FlatGridRenderer)
					return VisualStyle.System;
				if (renderer is BlueColorScheme)
					return VisualStyle.Office2007Blue;
				if (renderer is GrayColorScheme)
					return VisualStyle.Office2007Silver;
				if (renderer is DarkGrayColorScheme)
					return VisualStyle.Office2007Black;
				if (renderer is GoldColorScheme)
					return VisualStyle.Office2010Blue;
				if (renderer is SilverColorScheme)
					return VisualStyle.Office2010Silver;
				if (renderer is DarkColorScheme)
					return VisualStyle.Office2010Black;
				return VisualStyle.Custom;
			}
			set
			{
				if (value != this.VisualStyle)
				{
					switch (value)
					{
						case VisualStyle.Custom:
							renderer = null;
							break;
						case VisualStyle.System:
							renderer = new FlatGridRenderer();
							break;
						case VisualStyle.Office2007Blue:
							ApplyThemeSelectionColors(Color.FromArgb(239, 239, 247));
							renderer = new BlueColorScheme();
							break;
						case VisualStyle.Office2007Silver:
							ApplyThemeSelectionColors(Color.FromArgb(239, 239, 247));
							renderer = new GrayColorScheme();
							break;
						case VisualStyle.Office2007Black:
							ApplyThemeSelectionColors(Color.FromArgb(239, 239, 247));
							renderer = new DarkGrayColorScheme();
							break;
						case VisualStyle.Office2010Blue:
							ApplyThemeSelectionColors(Color.FromArgb(183, 219, 255));
							renderer = new GoldColorScheme();
							break;
						case VisualStyle.Office2010Silver:
							ApplyThemeSelectionColors(Color.FromArgb(183, 219, 255));
							renderer = new SilverColorScheme();
							break;
						case VisualStyle.Office2010Black:
							ApplyThemeSelectionColors(Color.FromArgb(183, 219, 255));
							renderer = new DarkColorScheme();
							break;
					}
					RecreateHandle();
					OnVisualStyleChanged(EventArgs.Empty);
					Invalidate();
					return;
				}
				if (InEndInit && value == VisualStyle.Custom)
					OnVisualStyleChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the renderer used to draw the grid.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue((string)null)]
		[Browsable(false)]
		public GridRenderer Renderer
		{
			get
			{
				return renderer;
			}
			set
			{
				renderer = value;
				Invalidate();
			}
		}

		internal DrawCellFlags DrawCell(Graphics g, Rectangle rect, int row, int col, int split, string text, Style style, GridRenderer.CellType cellType)
		{
			if (Renderer == null)
				return DrawCellFlags.None;
			OwnerDrawCellEventArgs args = new OwnerDrawCellEventArgs(g, rect, row, col, split, text, style, null);
			Renderer.OnDrawCell(this, args, cellType, false);
			return args.DrawCellFlags;
		}

		internal int FilterBarHeight
		{
			get
			{
				return filterBarHeight;
			}
			private set
			{
				filterBarHeight = value;
			}
		}

		private int PendingCellCount
		{
			get
			{
				return pendingCellValues.Count;
			}
		}

		/// <summary>
		/// Specifies whether text rendering should be compatible with previous releases of WinForms.
		/// </summary>
		[C1Description("Frame.UseCompatibleTextRendering", "Specifies whether text rendering should be compatible with previous releases of WinForms.")]
		[Category("Appearance")]
		public bool UseCompatibleTextRendering
		{
			get
			{
				return styleMap.MeasureWithGraphics;
			}
			set
			{
				if (styleMap.MeasureWithGraphics != value)
				{
					styleMap.MeasureWithGraphics = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the application-wide default for compatible text rendering.
		/// </summary>
		protected static bool UseCompatibleTextRenderingDefault
		{
			get
			{
				FieldInfo fieldInfo = typeof(Control).GetField("UseCompatibleTextRenderingDefault", BindingFlags.Static | BindingFlags.NonPublic);
				if (fieldInfo != null)
					return (bool)fieldInfo.GetValue(null);
				PropertyInfo property = typeof(Control).GetProperty("UseCompatibleTextRenderingDefault", BindingFlags.Static | BindingFlags.NonPublic);
				return property != null && (bool)property.GetValue(null, null);
			}
		}

		private bool ShouldSerializeUseCompatibleTextRendering()
		{
			return !(UseCompatibleTextRenderingDefault == UseCompatibleTextRendering);
		}

		private void ResetUseCompatibleTextRendering()
		{
			UseCompatibleTextRendering = UseCompatibleTextRenderingDefault;
		}

		protected virtual void OnAfterColUpdate(ColEventArgs e) { }
		protected virtual void OnAfterDelete(EventArgs e) { }
		protected virtual void OnAfterInsert(EventArgs e) { }
		protected virtual void OnAfterUpdate(EventArgs e) { }
		protected virtual void OnBeforeColUpdate(BeforeColUpdateEventArgs e) { }
		protected virtual void OnBeforeDelete(CancelEventArgs e) { }
		protected virtual void OnBeforeInsert(CancelEventArgs e) { }
		protected virtual void OnBeforeUpdate(CancelEventArgs e) { }
		protected virtual void OnColResize(ColResizeEventArgs e) { }
		protected virtual void OnHeadClick(ColEventArgs e) { }
		protected virtual void OnFootClick(ColEventArgs e) { }
		protected virtual void OnOwnerDrawCell(OwnerDrawCellEventArgs e) { }
		protected virtual void OnOwnerDrawCellPrint(OwnerDrawCellEventArgs e) { }
		protected virtual void OnOwnerDrawPageHeader(OwnerDrawPageEventArgs e) { }
		protected virtual void OnOwnerDrawPageFooter(OwnerDrawPageEventArgs e) { }
		protected virtual void OnBeforeRowColChange(CancelEventArgs e) { }
		protected virtual void OnRowColChange(RowColChangeEventArgs e) { }
		protected virtual void OnRowResize(CancelEventArgs e) { }
		protected virtual void On_Scroll(CancelEventArgs e) { }
		protected virtual void OnSelChange(CancelEventArgs e) { }

		internal virtual bool IsCustomRendering()
		{
			return false;
		}

		protected virtual void OnSplitChange(EventArgs e) { }
		protected virtual void OnSplitAdded(EventArgs e) { }
		protected virtual void OnSplitRemoved(EventArgs e) { }
		protected virtual void OnChange(EventArgs e) { }
		protected virtual void OnUnboundColumnFetch(UnboundColumnFetchEventArgs e) { }
		protected virtual void OnUnboundColumnUpdated(UnboundColumnFetchEventArgs e) { }
		protected virtual void OnAfterColEdit(ColEventArgs e) { }
		protected virtual void OnBeforeColEdit(BeforeColEditEventArgs e) { }
		protected virtual void OnColEdit(ColEventArgs e) { }
		protected virtual void OnFirstRowChange(SplitEventArgs e) { }
		protected virtual void OnLeftColChange(SplitEventArgs e) { }
		protected virtual void OnFormatText(FormatTextEventArgs e) { }
		protected virtual void OnButtonClick(ColEventArgs e) { }
		[Obsolete("Use OnComboSelected method")]
		protected virtual void OnComboSelect(ColEventArgs e) { }
		protected virtual void OnComboSelected(ComboEventArgs e) { }
		protected virtual void OnValueItemError(ColEventArgs e) { }
		protected virtual void OnFetchCellStyle(FetchCellStyleEventArgs e) { }
		protected virtual void OnFetchGroupCellStyle(FetchCellStyleEventArgs e) { }
		protected virtual void OnFetchRowStyle(FetchRowStyleEventArgs e) { }
		protected virtual void OnFetchFilterStyle(FetchFilterStyleEventArgs e) { }
		protected virtual void On_AddNew(EventArgs e) { }
		protected virtual void OnColMove(ColMoveEventArgs e) { }
		protected virtual void OnFetchCellTips(FetchCellTipsEventArgs e) { }
		protected virtual void On_Init(EventArgs e) { }
		protected virtual void OnDataSourceChanged(EventArgs e) { }
		protected virtual void OnCollapse(BandEventArgs e) { }
		protected virtual void OnCollapsed(BandChangedEventArgs e) { }
		protected virtual void OnExpand(BandEventArgs e) { }
		protected virtual void OnExpanded(BandChangedEventArgs e) { }
		protected virtual void OnGroupColMove(GroupColMoveEventArgs e) { }
		protected virtual void OnGroupColMoved(GroupColMovedEventArgs e) { }
		protected virtual void OnGroupHeadClick(GroupColEventArgs e) { }
		protected virtual void OnFetchScrollTips(FetchScrollTipsEventArgs e) { }
		protected virtual void OnFilterChange(EventArgs e) { }
		protected virtual void OnFilterButtonClick(ColEventArgs e) { }
		protected virtual void OnBeforeOpen(CancelEventArgs e) { }
		protected virtual void OnBeforeClose(CancelEventArgs e) { }
		protected virtual void OnSort(FilterEventArgs e) { }
		protected virtual void OnFilter(FilterEventArgs e) { }
		protected virtual void OnAfterFilter(FilterEventArgs e) { }
		protected virtual void OnAfterSort(FilterEventArgs e) { }
		protected virtual void OnError(ErrorEventArgs e) { }
		protected virtual void OnGroupText(GroupTextEventArgs e) { }
		protected virtual void OnGroupAggregate(GroupTextEventArgs e) { }
		protected virtual void OnGroupInterval(GroupIntervalEventArgs e) { }
		protected virtual void OnCustomizeFilterEditor(CustomizeFilterEditorEventArgs e) { }

		internal void RaiseAfterColUpdate(ColEventArgs e) { OnAfterColUpdate(e); }
		internal void RaiseAfterDelete(EventArgs e) { OnAfterDelete(e); }
		internal void RaiseAfterInsert(EventArgs e) { OnAfterInsert(e); }
		internal void RaiseAfterUpdate(EventArgs e) { OnAfterUpdate(e); }
		internal void RaiseBeforeColUpdate(BeforeColUpdateEventArgs e) { OnBeforeColUpdate(e); }
		internal void RaiseBeforeDelete(CancelEventArgs e) { OnBeforeDelete(e); }
		internal void RaiseBeforeInsert(CancelEventArgs e) { OnBeforeInsert(e); }
		internal void RaiseBeforeUpdate(CancelEventArgs e) { OnBeforeUpdate(e); }
		internal void RaiseColResize(ColResizeEventArgs e) { OnColResize(e); }
		internal void RaiseHeadClick(ColEventArgs e) { OnHeadClick(e); }
		internal void RaiseFootClick(ColEventArgs e) { OnFootClick(e); }
		internal void RaiseOwnerDrawCell(OwnerDrawCellEventArgs e) { OnOwnerDrawCell(e); }
		internal void RaiseOwnerDrawCellPrint(OwnerDrawCellEventArgs e) { OnOwnerDrawCellPrint(e); }
		internal void RaiseOwnerDrawPageHeader(OwnerDrawPageEventArgs e) { OnOwnerDrawPageHeader(e); }
		internal void RaiseOwnerDrawPageFooter(OwnerDrawPageEventArgs e) { OnOwnerDrawPageFooter(e); }
		internal void RaiseBeforeRowColChange(CancelEventArgs e) { OnBeforeRowColChange(e); }

		internal void RaiseRowColChange(RowColChangeEventArgs e)
		{
			if (!RowChangePending && !bindingUpdating)
			{
				OnRowColChange(e);
				RowChangePending = true;
			}
		}

		internal void RaiseRowResize(CancelEventArgs e)
		{
			OnRowResize(e);
			if (lateBoundSource != null)
				lateBoundSource.BoundControlScrolled();
		}

		internal void RaiseScroll(CancelEventArgs e) { On_Scroll(e); }
		internal void RaiseSelChange(CancelEventArgs e) { OnSelChange(e); }
		internal void RaiseSplitChange(EventArgs e) { OnSplitChange(e); }
		internal void RaiseSplitAdded(EventArgs e) { OnSplitAdded(e); }
		internal void RaiseSplitRemoved(EventArgs e) { OnSplitRemoved(e); }
		internal void RaiseChange(EventArgs e) { OnChange(e); }
		internal void RaiseUnboundColumnFetch(UnboundColumnFetchEventArgs e) { OnUnboundColumnFetch(e); }
		internal void RaiseUnboundColumnUpdated(UnboundColumnFetchEventArgs e) { OnUnboundColumnUpdated(e); }
		internal void RaiseAfterColEdit(ColEventArgs e) { OnAfterColEdit(e); }
		internal void RaiseBeforeColEdit(BeforeColEditEventArgs e) { OnBeforeColEdit(e); }
		internal void RaiseColEdit(ColEventArgs e) { OnColEdit(e); }
		internal void RaiseFirstRowChange(SplitEventArgs e) { OnFirstRowChange(e); }
		internal void RaiseLeftColChange(SplitEventArgs e) { OnLeftColChange(e); }
		internal void RaiseFormatText(FormatTextEventArgs e) { OnFormatText(e); }
		internal void RaiseButtonClick(ColEventArgs e) { OnButtonClick(e); }
#pragma warning disable 618
		internal void RaiseComboSelect(ColEventArgs e) { OnComboSelect(e); }
#pragma warning restore 618
		internal void RaiseComboSelected(ComboEventArgs e) { OnComboSelected(e); }
		internal void RaiseValueItemError(ColEventArgs e) { OnValueItemError(e); }
		internal void RaiseFetchCellStyle(FetchCellStyleEventArgs e) { OnFetchCellStyle(e); }
		internal void RaiseFetchGroupCellStyle(FetchCellStyleEventArgs e) { OnFetchGroupCellStyle(e); }
		internal void RaiseFetchRowStyle(FetchRowStyleEventArgs e) { OnFetchRowStyle(e); }
		internal void RaiseFetchFilterStyle(FetchFilterStyleEventArgs e) { OnFetchFilterStyle(e); }
		internal void RaiseAddNew(EventArgs e) { On_AddNew(e); }
		internal void RaiseColMove(ColMoveEventArgs e) { OnColMove(e); }
		internal void RaiseFetchCellTips(FetchCellTipsEventArgs e) { OnFetchCellTips(e); }
		internal void RaiseInit(EventArgs e) { On_Init(e); }
		internal void RaiseDataSourceChanged(EventArgs e) { OnDataSourceChanged(e); }
		internal void RaiseCollapse(BandEventArgs e) { OnCollapse(e); }
		internal void RaiseCollapsed(BandChangedEventArgs e) { OnCollapsed(e); }
		internal void RaiseExpand(BandEventArgs e) { OnExpand(e); }
		internal void RaiseExpanded(BandChangedEventArgs e) { OnExpanded(e); }
		internal void RaiseGroupColMove(GroupColMoveEventArgs e) { OnGroupColMove(e); }
		internal void RaiseGroupColMoved(GroupColMovedEventArgs e) { OnGroupColMoved(e); }
		internal void RaiseGroupHeadClick(GroupColEventArgs e) { OnGroupHeadClick(e); }
		internal void RaiseFetchScrollTips(FetchScrollTipsEventArgs e) { OnFetchScrollTips(e); }
		internal void RaiseFilterChange(EventArgs e) { OnFilterChange(e); }
		internal void RaiseFilterButtonClick(ColEventArgs e) { OnFilterButtonClick(e); }
		internal void RaiseBeforeOpen(CancelEventArgs e) { OnBeforeOpen(e); }
		internal void RaiseBeforeClose(CancelEventArgs e) { OnBeforeClose(e); }
		internal void RaiseError(ErrorEventArgs e) { OnError(e); }
		internal void RaiseGroupText(GroupTextEventArgs e) { OnGroupText(e); }
		internal void RaiseGroupAggregate(GroupTextEventArgs e) { OnGroupAggregate(e); }
		internal void RaiseGroupInterval(GroupIntervalEventArgs e) { OnGroupInterval(e); }
		internal void RaiseCustomizeFilterEditor(CustomizeFilterEditorEventArgs e) { OnCustomizeFilterEditor(e); }

		/// <summary>
		/// Sets the height of the filter bar.
		/// </summary>
		public void SetFilterBarHeight(int height)
		{
			FilterBarHeight = height;
			viewManager.ClearEditState();
			Invalidate();
		}

		/// <summary>
		/// Binds the grid to a DataSource at runtime, optionally keeping the current position.
		/// </summary>
		public void SetDataBinding(object dataSource, string dataMember, bool holdFields, bool keepPosition)
		{
			GridStateSnapshot snapshot = null;
			if (keepPosition)
				snapshot = this.CreateSnapshot();
			SetDataBinding(dataSource, dataMember, holdFields);
			if (keepPosition)
				this.RestoreSnapshot(snapshot, true);
		}

		private GridStateSnapshot CreateSnapshot()
		{
			return new GridStateSnapshot(this);
		}

		private void RestoreSnapshot(GridStateSnapshot snapshot, bool restoreSort)
		{
			if (snapshot == null)
				return;
			snapshot.Restore(restoreSort);
		}

		/// <summary>
		/// Binds the grid to a DataSource at runtime.
		/// </summary>
		[C1Description("Frame.SetDataBinding", "Binds the grid to a DataSource at runtime")]
		public void SetDataBinding(object dataSource, string dataMember, bool holdFields)
		{
			DataSourceValidator.Validate(dataSource);
			BindingMemberInfo oldMember = dataMemberInfo;
			try
			{
				if (viewManager != null && viewManager.ActiveView != null && viewManager.ActiveView.IsEditing)
				{
					if (AllowFilter || !this.CanSkipRowChange())
						viewManager.ActiveView.ExitEdit();
				}
				layoutDirty = holdFields;
				bool keepFields = layoutDirty;
				if (!this.DesignMode && !layoutDirty)
					this.ClearAllColumns();
				SetDataSource(dataSource, new BindingMemberInfo(dataMember), true);
				if (dataSource == null)
				{
					DataMember = "";
				}
				else if (keepFields)
				{
					this.BuildRelations(0, null, null);
					this.OnDataBound();
				}
				viewManager.ClearEditState();
				Invalidate();
			}
			catch (Exception)
			{
				dataMemberInfo = oldMember;
			}
		}

		/// <summary>
		/// Binds the grid to a DataSource at runtime.
		/// </summary>
		[C1Description("Frame.SetDataBinding", "Binds the grid to a DataSource at runtime")]
		public void SetDataBinding(object dataSource, string dataMember)
		{
			SetDataBinding(dataSource, dataMember, false);
		}

		/// <summary>
		/// Binds the grid to its internal table for unbound mode.
		/// </summary>
		public void SetDataBinding()
		{
			if (columnCollection.Count == 0)
				return;
			if (unboundTable != null)
			{
				unboundTable.Columns.Clear();
				unboundTable.Rows.Clear();
			}
			if (unboundTable != null && unboundTable.DefaultView.Sort != "")
				unboundTable.DefaultView.Sort = "";
			int count = columnCollection.Count;
			for (int i = 0; i < count; i++)
			{
				C1DataColumn dc = columnCollection[i];
				DataColumn column = unboundTable.AddColumn(dc.ColumnType);
				dc.DataField = column.ColumnName;
			}
			this.ClearFilterCaches();
			SetDataBinding(unboundTable, "", true);
			count = splitCollection.Count;
			for (int i = 0; i < count; i++)
			{
				View view = splitCollection[i];
				for (int n = view.DisplayColumns2.Count, j = 0; j < n; j++)
					view.DisplayColumns2[j].Visible = true;
				view.UpdateLastVisibleColumn();
			}
			layoutDirty = false;
		}

		/// <summary>
		/// Adds a row in unbound mode, values separated by semicolons.
		/// </summary>
		public virtual int AddRow(string data)
		{
			return AddRow(data, ';');
		}

		/// <summary>
		/// Adds a row in unbound mode, values separated by the given character.
		/// </summary>
		public virtual int AddRow(string data, char separator)
		{
			if (IsBoundMode)
				throw new InvalidOperationException(Strings.NotSupportedWhenGridIsBound);
			string[] values = data.Split(new char[] { separator });
			int row = unboundTable.AddRow();
			for (int i = 0; i < values.Length; i++)
				unboundTable[row, i] = values[i];
			rowAddedExternally = false;
			isAddingNew = false;
			return row;
		}

		/// <summary>
		/// Adds a number of empty rows in unbound mode.
		/// </summary>
		public virtual int AddRows(int count)
		{
			if (IsBoundMode)
				throw new InvalidOperationException(Strings.NotSupportedWhenGridIsBound);
			unboundTable.BeginLoadData();
			int row = unboundTable.AddRows(count);
			unboundTable.EndLoadData();
			isAddingNew = false;
			return row;
		}

		/// <summary>
		/// Deletes the row at the specified index.
		/// </summary>
		public void Delete(int index)
		{
			isDeleting = true;
			if (boundRowSource != null)
				boundRowSource.RemoveItemAt(index);
			isDeleting = false;
		}

		/// <summary>
		/// Deletes a number of rows starting at the specified index.
		/// </summary>
		public void Delete(int index, int count)
		{
			isDeleting = true;
			if (boundRowSource != null)
			{
				for (int i = 0; i < count; i++)
					boundRowSource.RemoveItemAt(index);
			}
			isDeleting = false;
		}

		/// <summary>
		/// Creates a new row for the unbound table.
		/// </summary>
		public DataRow NewRow()
		{
			if (IsBoundMode)
				throw new InvalidOperationException(Strings.NotSupportedWhenGridIsBound);
			return unboundTable.NewRow();
		}

		internal string GetRowError(int row)
		{
			if (errorIcon != null)
			{
				try
				{
					if (boundRowSource != null && row >= 0 && row < boundRowSource.List.Count)
					{
						IDataErrorInfo info = boundRowSource.List[row] as IDataErrorInfo;
						if (info != null && info.Error != null)
							return info.Error;
					}
				}
				catch (Exception)
				{
				}
			}
			return string.Empty;
		}

		internal string GetCellError(int row, C1DataColumn column)
		{
			if (errorIcon != null)
			{
				try
				{
					if (column.DataField.Length > 0 && column.propertyDescriptor != null && !failedProperties.Contains(column.DataField) && boundRowSource != null && row >= 0 && row < boundRowSource.List.Count)
					{
						IDataErrorInfo info = boundRowSource.List[row] as IDataErrorInfo;
						if (info != null)
						{
							string error = string.Empty;
							try
							{
								error = info[column.DataField];
							}
							catch
							{
							}
							return error != null ? error : string.Empty;
						}
					}
				}
				catch (Exception)
				{
					failedProperties.Add(column.DataField);
				}
			}
			return string.Empty;
		}

		internal bool HasRowError(int row)
		{
			string error = this.GetRowError(row);
			return error != null && error.Length > 0;
		}

		internal bool HasCellError(int row, C1DataColumn column)
		{
			string error = this.GetCellError(row, column);
			return error != null && error.Length > 0;
		}

		internal string GetChildRowError(int[] path, int level)
		{
			if (errorIcon != null)
			{
				try
				{
					IBindingList list = this.GetBindingListForPath(path, level);
					if (list != null)
					{
						IDataErrorInfo info = list[path[level]] as IDataErrorInfo;
						if (info != null)
							return info.Error;
					}
				}
				catch (Exception)
				{
				}
			}
			return string.Empty;
		}

		internal string GetChildCellError(int[] path, C1DataColumn column)
		{
			if (errorIcon != null)
			{
				try
				{
					if (column.DataField.Length > 0 && column.propertyDescriptor != null && !failedProperties.Contains(column.DataField))
					{
						IBindingList list = this.GetBindingListForPath(path, column.Level);
						if (list != null)
						{
							IDataErrorInfo info = list[path[column.Level]] as IDataErrorInfo;
							if (info != null)
								return info[column.DataField];
						}
					}
				}
				catch (Exception)
				{
					failedProperties.Add(column.DataField);
				}
			}
			return string.Empty;
		}

		internal bool HasChildRowError(int[] path, int level)
		{
			return this.GetChildRowError(path, level).Length > 0;
		}

		internal bool HasChildCellError(int[] path, C1DataColumn column)
		{
			return this.GetChildCellError(path, column).Length > 0;
		}

		internal DropDownForm DropDownHost
		{
			get
			{
				if (dropDownForm == null || dropDownForm.IsDisposed)
					dropDownForm = new DropDownForm(this);
				return dropDownForm;
			}
		}

		internal object ExpressionEditors { get; set; }

		internal object ExpressionEditorInstance
		{
			get
			{
				return expressionEditorInstance;
			}
			set
			{
				expressionEditorInstance = value;
			}
		}

		internal bool HasExpressionEditorFlag
		{
			get
			{
				return hasExpressionEditor;
			}
			set
			{
				hasExpressionEditor = value;
			}
		}

		internal object GetExpressionEditor(BoolMode kind)
		{
			switch (kind)
			{
				case BoolMode.Editor2:
					return ExpressionEditors;
				case BoolMode.Calculated:
					return ExpressionEditorInstance;
				default:
					return null;
			}
		}

		internal void SetExpressionEditor(object editor, BoolMode kind)
		{
			switch (kind)
			{
				case BoolMode.Editor2:
					ExpressionEditors = editor;
					return;
				case BoolMode.Calculated:
					ExpressionEditorInstance = editor;
					return;
			}
		}

		internal DataTable CalcTable
		{
			get
			{
				return calcTable;
			}
			set
			{
				calcTable = value;
			}
		}

		internal virtual object SyncObject
		{
			get
			{
				return syncObject;
			}
		}

		internal bool HasExpressionKind(BoolMode kind)
		{
			return this.GetExpressionEditor(kind) != null && (HasExpressionEditorFlag || IsBoundMode);
		}

		internal List<string> ExpressionColumns
		{
			get
			{
				if (this.HasExpressionKind(BoolMode.Editor2))
				{
					PropertyInfo property = ExpressionEditors.GetType().GetProperty("Columns");
					if (property != null)
						return (List<string>)property.GetValue(ExpressionEditors, null);
				}
				return null;
			}
		}

		internal void CreateExpressionEditor(BoolMode kind)
		{
			object editor = new AssemblyLoader("C1.Win.ExpressionEditor", Assembly.GetExecutingAssembly()).CreateInstanceByName("C1.Win.ExpressionEditor.ExpressionEditorCollection", null);
			if (editor != null)
			{
				this.SetExpressionEditor(editor, kind);
				this.SyncExpressionDataSource(kind);
				this.SyncExpressionDataMember(kind);
			}
		}

		internal bool IsNonEmpty(string value)
		{
			return value != null && value != "";
		}

		internal bool RemoveExpression(string name, BoolMode kind)
		{
			if (this.HasExpressionKind(kind))
			{
				if (kind == BoolMode.Editor2 && CalcTable.Columns.Contains(name))
					CalcTable.Columns.Remove(name);
				object editor = this.GetExpressionEditor(kind);
				MethodInfo method = editor.GetType().GetMethod("Remove");
				if (method != null)
					return (bool)method.Invoke(editor, new object[] { name });
			}
			return false;
		}

		internal bool RenameExpression(string oldName, string newName, BoolMode kind)
		{
			if (this.HasExpressionKind(kind))
			{
				if (this.IsNonEmpty(newName))
				{
					if (kind == BoolMode.Editor2 && CalcTable.Columns.Contains(oldName))
					{
						CalcTable.Columns.Remove(oldName);
						this.EnsureCalcColumn(newName, false);
					}
					object editor = this.GetExpressionEditor(kind);
					MethodInfo method = editor.GetType().GetMethod("Rename");
					if (method != null)
						return (bool)method.Invoke(editor, new object[] { oldName, newName });
				}
				else
				{
					return this.RemoveExpression(oldName, kind);
				}
			}
			return false;
		}

		internal bool SyncExpressionDataSource(BoolMode kind)
		{
			if (this.HasExpressionKind(kind))
			{
				object editor = this.GetExpressionEditor(kind);
				PropertyInfo property = editor.GetType().GetProperty("DataSource");
				if (property != null && property.GetValue(editor, null) != DataSource)
				{
					property.SetValue(editor, DataSource, null);
					return !settingDataSource;
				}
			}
			return false;
		}

		internal bool SyncExpressionDataMember(BoolMode kind)
		{
			if (this.HasExpressionKind(kind))
			{
				object editor = this.GetExpressionEditor(kind);
				PropertyInfo property = editor.GetType().GetProperty("DataMember");
				if (property != null && (string)property.GetValue(editor, null) != DataMember)
				{
					property.SetValue(editor, DataMember, null);
					return true;
				}
			}
			return false;
		}

		internal virtual void OpenExpressionEditorForm(C1DataColumn col)
		{
		}

		internal virtual void OnPropBagLoaded()
		{
		}

		internal void ClearExpressionCache()
		{
			if (this.HasExpressionKind(BoolMode.Editor2))
			{
				if (CalcTable != null)
					CalcTable.Rows.Clear();
				this.ResizeCalcTable();
			}
		}

		internal void ResizeCalcTable()
		{
			if (this.HasExpressionKind(BoolMode.Editor2))
			{
				if (CalcTable == null)
				{
					CalcTable = new DataTable("UnboundCalcData");
					return;
				}
				if (CalcTable.Columns.Count > 0)
				{
					int rows = this.CursorKind();
					if (rows > CalcTable.Rows.Count)
					{
						for (int i = CalcTable.Rows.Count; i < rows; i++)
							CalcTable.Rows.Add(CalcTable.NewRow());
						return;
					}
					if (rows < CalcTable.Rows.Count)
					{
						for (int i = CalcTable.Rows.Count - 1; i >= rows; i--)
							CalcTable.Rows.RemoveAt(i);
					}
				}
			}
		}

		internal void EnsureCalcColumn(string name, bool clearValues = false)
		{
			if (this.HasExpressionKind(BoolMode.Editor2))
			{
				if (CalcTable == null)
					CalcTable = new DataTable("UnboundCalcData");
				if (!CalcTable.Columns.Contains(name))
				{
					CalcTable.Columns.Add(name, typeof(object));
					this.ResizeCalcTable();
					return;
				}
				if (clearValues)
				{
					foreach (DataRow row in CalcTable.Rows)
						row[name] = null;
				}
			}
		}

		#endregion

		internal class GridStateSnapshot
		{
			private readonly int rowPosition;
			private object sortState;
			private readonly Frame grid;

			public GridStateSnapshot(Frame grid)
			{
				if (grid != null)
				{
					this.grid = grid;
					this.SaveSort();
					this.SaveGroupState();
					rowPosition = grid.RowPosition;
				}
			}

			public int SavedRowPosition
			{
				get
				{
					return rowPosition;
				}
			}

			public void Restore(bool restoreSort)
			{
				if (grid == null)
					return;
				if (restoreSort)
					this.RestoreSort();
				this.RestoreExpandedGroups();
				grid.MoveToRowAndCommit(SavedRowPosition);
			}

			internal void SaveGroupState()
			{
				if (grid.splitCollection == null || grid.splitCollection.Count == 0)
					return;
				foreach (View view in grid.splitCollection)
				{
					GroupByView groupView = view as GroupByView;
					if (groupView != null)
					{
						for (int i = 0; i < groupView.Rows2.Count; i++)
						{
							GroupRow groupRow = groupView.Rows2[i] as GroupRow;
							if (groupRow != null && groupRow.Tag && !groupView.ExpandedGroupTexts.Contains(groupRow.GroupedText))
								groupView.ExpandedGroupTexts.Add(groupRow.GroupedText);
						}
					}
				}
			}

			private void RestoreExpandedGroups()
			{
				if (grid.splitCollection == null || grid.splitCollection.Count == 0)
					return;
				List<int> handledLevels = new List<int>();
				foreach (View view in grid.splitCollection)
				{
					GroupByView groupView = view as GroupByView;
					if (groupView != null && !handledLevels.Contains(view.HeaderRowCount))
					{
						handledLevels.Add(view.HeaderRowCount);
						for (int i = 0; i < groupView.Rows2.Count; i++)
						{
							GroupRow groupRow = groupView.Rows2[i] as GroupRow;
							if (groupRow != null)
							{
								if (groupView.ExpandedGroupTexts.Contains(groupRow.GroupedText))
								{
									if (!groupRow.Tag)
										groupView.ToggleGroupRow(i);
									groupView.ExpandedGroupTexts.Remove(groupRow.GroupedText);
									if (groupView.ExpandedGroupTexts.Count != 0)
										continue;
									break;
								}
								if (groupRow.Tag)
									groupView.ToggleGroupRow(i);
							}
						}
					}
				}
			}

			private void SaveSort()
			{
				IBindingListView view = grid.GetBindingListView();
				if (view != null && view.SupportsAdvancedSorting)
				{
					sortState = grid.GetSortDescriptions();
					return;
				}
				sortState = grid.GetSortString();
			}

			public void RestoreSort()
			{
				try
				{
					if (sortState is string)
						grid.SortByExpression((string)sortState);
					else if (sortState is ListSortDescriptionCollection)
						grid.SortByDescriptions((ListSortDescriptionCollection)sortState);
				}
				catch
				{
				}
			}

			public void RestoreGroupState()
			{
				if (grid.splitCollection == null || grid.splitCollection.Count == 0)
					return;
				foreach (View view in grid.splitCollection)
				{
					GroupRow previous = null;
					GroupByView groupView = view as GroupByView;
					if (groupView != null)
					{
						for (int i = 0; i < groupView.Rows2.Count; i++)
						{
							GroupRow groupRow = groupView.Rows2[i] as GroupRow;
							if (groupRow != null)
							{
								if (previous == null || !(groupRow.GroupedText == previous.GroupedText))
								{
									if (groupRow.Tag && !groupView.ExpandedGroupTexts.Contains(groupRow.GroupedText))
										groupView.ExpandedGroupTexts.Add(groupRow.GroupedText);
									if (!groupRow.Tag && groupView.ExpandedGroupTexts.Contains(groupRow.GroupedText))
										groupView.ExpandedGroupTexts.Remove(groupRow.GroupedText);
									previous = groupRow;
								}
							}
						}
					}
				}
			}
		}

		internal class DescriptorLevel
		{
			private PropertyDescriptorCollection descriptors;
			private PropertyDescriptor[] parentPath;

			public DescriptorLevel(PropertyDescriptorCollection descriptors, PropertyDescriptor[] parentPath)
			{
				this.Descriptors = descriptors;
				this.ParentPath = parentPath;
			}

			public PropertyDescriptorCollection Descriptors
			{
				get
				{
					return descriptors;
				}
				set
				{
					descriptors = value;
				}
			}

			public PropertyDescriptor[] ParentPath
			{
				get
				{
					return parentPath;
				}
				set
				{
					parentPath = value;
				}
			}
		}

		internal class ArrayListBindingList : IBindingList, IList, ICollection, IEnumerable
		{
			private readonly ArrayList items;
			private ListChangedEventArgs resetArgs = new ListChangedEventArgs(ListChangedType.Reset, -1);

			public ArrayListBindingList(ArrayList items)
			{
				this.items = items;
			}

			public IEnumerator GetEnumerator()
			{
				return items.GetEnumerator();
			}

			public int Count
			{
				get
				{
					return items.Count;
				}
			}

			public bool IsSynchronized
			{
				get
				{
					return items.IsSynchronized;
				}
			}

			public object SyncRoot
			{
				get
				{
					return items.SyncRoot;
				}
			}

			public void CopyTo(Array array, int index)
			{
				items.CopyTo(array, index);
			}

			public bool IsFixedSize
			{
				get
				{
					return items.IsFixedSize;
				}
			}

			public bool IsReadOnly
			{
				get
				{
					return items.IsReadOnly;
				}
			}

			public object this[int index]
			{
				get
				{
					return items[index];
				}
				set
				{
					items[index] = value;
				}
			}

			public void Clear()
			{
				items.Clear();
			}

			public bool Contains(object value)
			{
				return items.Contains(value);
			}

			public int IndexOf(object value)
			{
				return items.IndexOf(value);
			}

			public void Remove(object value)
			{
				items.Remove(value);
			}

			public int Add(object value)
			{
				int index = items.Count;
				items.Add(value);
				this.RaiseItemAdded(index, value);
				return index;
			}

			public void Insert(int index, object value)
			{
				items.Insert(index, value);
				this.RaiseItemAdded(index, value);
			}

			public void RemoveAt(int index)
			{
				object value = items[index];
				items.RemoveAt(index);
				this.RaiseItemDeleted(index, value);
			}

			protected virtual void RaiseListChanged(ListChangedEventArgs e)
			{
				ListChanged?.Invoke(this, e);
			}

			protected void RaiseItemAdded(int index, object value)
			{
				this.RaiseListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
			}

			protected void RaiseItemDeleted(int index, object value)
			{
				this.RaiseListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
			}

			protected void RaiseItemReplaced(int index, object oldValue, object newValue)
			{
				this.RaiseListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
			}

			bool IBindingList.AllowEdit
			{
				get
				{
					return true;
				}
			}

			bool IBindingList.AllowNew
			{
				get
				{
					return false;
				}
			}

			bool IBindingList.AllowRemove
			{
				get
				{
					return true;
				}
			}

			bool IBindingList.SupportsChangeNotification
			{
				get
				{
					return true;
				}
			}

			bool IBindingList.SupportsSearching
			{
				get
				{
					return false;
				}
			}

			bool IBindingList.SupportsSorting
			{
				get
				{
					return false;
				}
			}

			public event ListChangedEventHandler ListChanged;

			object IBindingList.AddNew()
			{
				return null;
			}

			bool IBindingList.IsSorted
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			ListSortDirection IBindingList.SortDirection
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			PropertyDescriptor IBindingList.SortProperty
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			void IBindingList.AddIndex(PropertyDescriptor property)
			{
				throw new NotSupportedException();
			}

			void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
			{
				throw new NotSupportedException();
			}

			int IBindingList.Find(PropertyDescriptor property, object key)
			{
				throw new NotSupportedException();
			}

			void IBindingList.RemoveIndex(PropertyDescriptor property)
			{
				throw new NotSupportedException();
			}

			void IBindingList.RemoveSort()
			{
				throw new NotSupportedException();
			}
		}

		internal struct CurrentRowHolder
		{
			internal bool isTracking;
			internal object trackedRow;
		}
	}
}
