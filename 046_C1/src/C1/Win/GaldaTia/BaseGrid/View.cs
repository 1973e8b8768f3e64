/*
 * Holds the state of one grid view: styles derived from the owning Frame's named styles, scroll
 * bars, embedded editors, selection handlers and cached layout rectangles. There are three ways to
 * build it. The parameterless constructor creates plain styles with no Frame. The Frame
 * constructor derives child styles and measures heights. The copy constructor clones another
 * view's styles and settings. AttachFrame later rebinds every style and column to a Frame and runs
 * InitializeLayout again. Key, mouse and text events from the active editor control go to the
 * Frame or become edit actions, and the rectangle helpers derive cell, header, footer and editor
 * bounds from DataRect, row offsets and column positions.
 */
using System;
using System.ComponentModel;
using C1.Win.GaldaTia.Localization;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Collections.Generic;

namespace C1.Win.GaldaTia.BaseGrid
{
    [TypeConverter(typeof(GenericTypeConverter))]
    public partial class View : IDisposable, IStateful, IGridContext
    {
        #region declarations

        private string SearchText;
        private string SearchHint;
        internal const int DefaultBorderWidth = 3;

        internal Frame Grid;
        protected internal bool disposed;
        internal int ColumnOffset;
        internal C1DisplayColumnCollection DisplayColumns2;
        internal int[] RowHeightCache;
        internal ViewRowList Rows2;
        internal Rectangle ClientBounds;
        internal Rectangle HeaderBounds;
        internal Rectangle DataRect;
        internal Rectangle FooterRect;
        internal int TitleHeight;
        internal int HeaderHeight;
        internal int CellHeight;
        internal int CaptionHeight3;
        internal bool HasFooter;
        internal int CaptionHeight2;
        internal bool MarqueeActive;
        internal MarqueeEnum Marquee;
        internal bool IsLayoutDirty;
        /// <summary>
        /// Backing field of Marquee2. It is separate from the Marquee field, and the copy
        /// constructor copies both.
        /// </summary>
        private MarqueeEnum marqueeStyle;

        internal Style BaseStyle;
        internal Style CurrentRowStyle;
        internal Style SelectedStyle2;
        internal Style InactiveStyle2;
        internal Style CaptionStyle3;
        internal Style EditStyle;
        internal Style CaptionStyle2;
        internal Style CellStyle;
        internal Style GroupStyle2;
        internal Style CaptionInactiveStyle;
        internal Style ComboStyle;
        internal Style CurrentCellStyle;
        internal Style EvenRowStyle2;
        internal Style FooterStyle2;
        internal Style ScrollStyle;
        internal Style FetchedRowStyle;
        internal Style FilterStyle;

        private Border3DSide borderSides;
        internal bool AlternatingRows;
        internal bool AllowRowSizing3;
        private bool fetchingRowStyle;
        internal ModeKind DragState;
        internal int HorizontalOffset2;
        internal int MoveToIndex;
        /// <summary>
        /// InitializeLayout creates this timer with a 50 ms interval and the copy constructor with
        /// 100 ms. Both hook OnAutoScrollTimer, which Dispose unhooks before disposing the timer.
        /// </summary>
        internal System.Timers.Timer ScrollTimer;
        private bool horizontalSplitFlag;
        private bool isEditing;
        internal bool IsDragging;
        internal SizeModeEnum SizeMode;
        internal bool HasSplitColumns;
        internal int SplitColumnCount;
        internal ColumnSelectionHandler CellNavigator;
        internal RowSelectionHandler ColumnSelection;
        internal bool IsSplitter;
        internal DragImage HitResolver;
        internal Region ClipRegion;
        internal int FirstRowCache;
        internal int CurrentRow;
        internal int TopRow;
        internal int ScrollBase;
        internal int CurrentColumn;
        internal int ColumnScrollOffset;
        internal int HorizontalScrollRange;
        private HitTestTracker buttonPainter;
        internal C1.Win.GaldaTia.Util.VBar VerticalBar;
        internal C1.Win.GaldaTia.Util.HBar HorizontalScrollBar;
        internal EmbeddedEditorHost DefaultEditor;
        internal EmbeddedEditorHost ActiveEditor;
        internal EmbeddedEditorHost SecondaryEditor;
        internal bool DeleteHandled;
        internal bool IsDropDownRequestedAlt;
        internal bool IsEditPending;
        internal bool HasFocus;
        internal bool IsEditing;
        internal bool InEditorCheck;
        internal bool AllowEdit;
        internal bool EditStarted;
        internal bool TabPressed;
        internal bool IsKeyEditPending;
        internal bool IsRebuilding;
        internal bool IsAutoScrolling;
        internal ButtonState MouseButtonState;
        internal SelectKind ButtonKind;
        internal bool IsDropDownOpen;
        internal bool IsHeaderHidden;
        internal bool IsCaptionVisible;
        private bool isInitializing;
        internal bool DropDownHidden;
        internal bool IsFilterActive;
        internal int FrozenOffset;
        internal bool IsRecordSaving;
        internal bool IsHiddenColumnsUpdating;
        internal bool IsComboReadOnly;
        /// <summary>
        /// Every constructor creates this as its last step. FilterDefinition reads and writes
        /// filters only through it.
        /// </summary>
        internal FilterManager FilterState;
        private int LayoutDepth;
        private bool isInKeyHandler;
        internal object EditValue;
        private bool keyHandling;
        private bool isSelecting;
        private bool isColumnDrag;
        private int lastRowIndex2;
        private int gridWidth;
        private bool isClosing;
        private bool headerHover;

        /// <summary>
        /// Compared with the active editor's text in OnEditorTextChanged and reset to empty at the
        /// end of every text change there.
        /// </summary>
        private string editText = string.Empty;
        internal string DefaultCaption = string.Empty;
        internal string PendingFormat = string.Empty;
        internal bool HasColumnHeaders = true;
        internal string Caption2 = string.Empty;

        private Border3DStyle borderStyle = Border3DStyle.Flat;

        internal Hashtable RowCache = new Hashtable();
        /// <summary>
        /// Starts at the system scroll bar width. AttachFrame replaces it with the current system
        /// width only while it still equals DefaultScrollBarWidth, so a value set explicitly is
        /// kept.
        /// </summary>
        internal int RightToLeftOffset = SystemInformation.VerticalScrollBarWidth;
        internal bool AllowRowSizing2 = true;
        /// <summary>
        /// Captured once when the view is created and used only as the reference value for the
        /// RightToLeftOffset check in AttachFrame.
        /// </summary>
        internal int DefaultScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
        internal int ActiveColumn = -1;
        internal int LastHoverColumn = -1;
        internal Point MouseDownLocation = Point.Empty;
        internal Point LastMouseLocation = Point.Empty;
        private Rectangle dragRect = Rectangle.Empty;
        internal Rectangle ClientRect2 = Rectangle.Empty;
        internal Point DragAnchor = Point.Empty;
        internal RowSizingEnum RowSizing = RowSizingEnum.AllRows;
        internal bool AllowColumnDrag = true;

        internal int ColumnsPerView = 1;
        internal bool AllowColumnMove = true;
        internal bool AllowSplitting = true;
        internal bool AllowHeaderClick = true;
        internal bool AllowColumnResize = true;

        internal ArrayList PendingRows = new ArrayList();
        internal ArrayList PendingColumns = new ArrayList();
        internal int EditRowIndex = -1;
        /// <summary>
        /// The copy constructor sets this back to -1 instead of copying it from the source view.
        /// </summary>
        internal int AnchorRow = -1;
        internal int AnchorRowIndex = -1;

        internal int HeaderRowCount = 1;
        internal int ColumnSpacing = 1;
        internal int BorderSpacing = 1;

        internal Hashtable EditorProperties = new Hashtable();
        internal string CurrentText = string.Empty;
        internal Point CursorPoint = Point.Empty;

        internal bool IsActive = true;
        internal DateTime LastClickTime = DateTime.Now;
        internal Size ExpandGlyphSize = Size.Empty;
        internal Point CellClickPoint = Point.Empty;
        internal int DragColumn = -1;
        internal string CurrentTip = string.Empty;
        internal DateTime LastActivity = DateTime.Now;

        private bool isAutoHeight = true;
        internal Point HitPoint = new Point(-1, -1);
        private int headerHotIndex = -1;
        private int hitColumn = -1;
        private int hitPart = -1;
        private int headerHotCol = -1;
        private int footerHotCol = -1;
        internal int SelectedRowIndex = -1;
        internal Rectangle FrozenRect = Rectangle.Empty;
        internal Rectangle FrozenBounds = Rectangle.Empty;
        internal Rectangle FooterSelectorBounds = Rectangle.Empty;
        internal int ActiveColumnIndex = -1;
        private int lastRowIndex = -1;
        #endregion declarations


        /// <summary>
        /// Reads and writes marqueeStyle. It never touches the Marquee field, which the key and
        /// edit code tests.
        /// </summary>
        internal MarqueeEnum Marquee2
        {
            get { return marqueeStyle; }
            set { marqueeStyle = value; }
        }


        #region constructors
		/// <summary>
		/// Used when no Frame is known yet. The styles are bare Style objects with no parent, no
		/// style handlers are attached, and isInitializing stays true until AttachFrame wires the
		/// view to a Frame.
		/// </summary>
		internal View()
		{
            Rows2 = new ViewRowList(this);
            buttonPainter = new HitTestTracker(this);

            BaseStyle = new Style(this);
            CellStyle = new Style(this);
            CaptionStyle2 = new Style(this);
            CaptionInactiveStyle = new Style(this);
            GroupStyle2 = new Style(this);
            ComboStyle = new Style(this);
            CurrentCellStyle = new Style(this);
            EvenRowStyle2 = new Style(this);
            FooterStyle2 = new Style(this);
            CaptionStyle3 = new Style(this);
            EditStyle = new Style(this);
            ScrollStyle = new Style(this);
            CurrentRowStyle = new Style(this);
            SelectedStyle2 = new Style(this);
            InactiveStyle2 = new Style(this);
            FilterStyle = new Style(this);

            // Grid is still null here, so the scroll bars are created hidden but added to no
            // control collection, and CreateEditors creates nothing.
            EnsureScrollBars();
            CreateEditors();

            DisplayColumns2 = new C1DisplayColumnCollection(this);

            isInitializing = true;
            LastActivity = DateTime.Now;
            FilterState = new FilterManager(this);
		}

		/// <summary>
		/// Builds a view bound to aGrid. Grid and Rows2 must be set before InitializeLayout, which
		/// reads the Frame's selection lists and glyphs and initializes rows. Heights are measured
		/// only after CreateStyles, because the measurement needs the derived styles.
		/// </summary>
		internal View(Frame aGrid)
		{
			Grid = aGrid;
            Rows2 = new ViewRowList(this);
            buttonPainter = new HitTestTracker(this);
            CreateStyles();
            InitializeLayout();
            CellHeight = Grid.MeasureStyleHeight(CaptionStyle3);
            CaptionHeight2 = Grid.MeasureStyleHeight(CaptionStyle2);
            CaptionHeight3 = Grid.MeasureStyleHeight(CaptionStyle3);

            DisplayColumns2 = new C1DisplayColumnCollection(this);

            LastActivity = DateTime.Now;
            FilterState = new FilterManager(this);
        }

		/// <summary>
		/// Clones aView inside the same Frame. Each style is copied through Style's copy
		/// constructor, columns are copied into a new collection, and sizes, flags and the current
		/// row and column are carried over. This path does not call InitializeLayout, so it creates
		/// the timer and selection handlers itself.
		/// </summary>
		internal View(View aView)
		{
            Grid = aView.Grid;
            Rows2 = new ViewRowList(this);
			// Grid must already be assigned, because the glyph size is read from the Frame's glyph
			// table.
			LoadExpandGlyphSize();
			buttonPainter = new HitTestTracker(this);

            #region Style init
            BaseStyle = new Style(aView.BaseStyle);
            GroupStyle2 = new Style(aView.GroupStyle2);
            CellStyle = new Style(aView.CellStyle);
            CaptionStyle2 = new Style(aView.CaptionStyle2);
            ComboStyle = new Style(aView.ComboStyle);
            CaptionInactiveStyle = new Style(aView.CaptionInactiveStyle);
            CurrentCellStyle = new Style(aView.CurrentCellStyle);
            EvenRowStyle2 = new Style(aView.EvenRowStyle2);
            FooterStyle2 = new Style(aView.FooterStyle2);
            CaptionStyle3 = new Style(aView.CaptionStyle3);
            EditStyle = new Style(aView.EditStyle);
            ScrollStyle = new Style(aView.ScrollStyle);
            CurrentRowStyle = new Style(aView.CurrentRowStyle);
            SelectedStyle2 = new Style(aView.SelectedStyle2);
            InactiveStyle2 = new Style(aView.InactiveStyle2);
            #endregion

            // These two copies are reset before AttachStyleHandlers runs, so the handlers are
            // hooked only to the styles in their final state.
            CellStyle.Reset();
            EditStyle.Reset();
            AttachStyleHandlers();

			DataRect = aView.DataRect;
			DisplayColumns2 = new C1DisplayColumnCollection(this, aView.DisplayColumns2);
			// Rows are initialized from Grid.CursorKind() here, not from RowCount2 as in
			// InitializeLayout.
			InitializeRows(Grid.CursorKind());
			// CopyLayoutFrom calls EnsureScrollBars, so both bars exist before their width and
			// height are copied again below.
			CopyLayoutFrom(aView);
			CreateEditors();

            HasColumnHeaders = aView.HasColumnHeaders;
            HasFooter = aView.HasFooter;
            CellHeight = aView.CellHeight;
            CaptionHeight2 = aView.CaptionHeight2;
            AnchorRow = -1;
            RightToLeftOffset = aView.RightToLeftOffset;
            AllowRowSizing2 = aView.AllowRowSizing2;
            RowSizing = aView.RowSizing;
            AllowHeaderClick = aView.AllowHeaderClick;
            AllowColumnMove = aView.AllowColumnMove;
            AllowSplitting = aView.AllowSplitting;
            HasSplitColumns = aView.HasSplitColumns;
            AllowRowSizing3 = aView.AllowRowSizing3;
            CurrentRow = aView.CurrentRow;
            FirstRowCache = aView.FirstRowCache;
            CurrentColumn = aView.CurrentColumn;
            borderSides = aView.borderSides;
            borderStyle = aView.borderStyle;
            ClientBounds = aView.ClientBounds;
            AlternatingRows = aView.AlternatingRows;
            AllowColumnDrag = aView.AllowColumnDrag;
            Caption2 = aView.Caption2;
            CaptionHeight3 = aView.CaptionHeight3;
            AllowEdit = aView.AllowEdit;
            AllowColumnResize = aView.AllowColumnResize;
            Marquee = aView.Marquee;
            Marquee2 = aView.Marquee2;
            VerticalBar.Width = aView.VerticalBar.Width;
            HorizontalScrollBar.Height = aView.HorizontalScrollBar.Height;

            // The 100 ms interval differs from the 50 ms that InitializeLayout uses for the
            // Frame-bound constructor.
            ScrollTimer = new System.Timers.Timer(100d);
            ScrollTimer.Elapsed += new ElapsedEventHandler(OnAutoScrollTimer);
            CellNavigator = new ColumnSelectionHandler(this, Grid.selectedColumns);
            ColumnSelection = new RowSelectionHandler(this, Grid.selectedRows);
            LastActivity = DateTime.Now;

            SelectedRowIndex = aView.SelectedRowIndex;
            FilterState = new FilterManager(this);
        }

		#endregion constructors



		#region IDisposable implementation

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Runs at most once, guarded by disposed. With disposing true it removes both scroll bar
		/// controls and the secondary editor from the Frame, unhooks their events, and disposes the
		/// bars, the timer and every display column. It also removes from the Frame's style map
		/// each non-built-in view style that has a store. With disposing false it only marks the
		/// view disposed. The true path dereferences Grid, so the view must be attached to a Frame
		/// by then.
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			if (disposed == false)
			{
				if (disposing)
				{
					Grid.Controls.Remove(VerticalBar.ScrollBarControl);
					Grid.Controls.Remove(HorizontalScrollBar.ScrollBarControl);
					if (SecondaryEditor != null)
					{
						Grid.Controls.Remove(SecondaryEditor.HostControl);
						SecondaryEditor.HostControl.Dispose();
					    SecondaryEditor = null;
					}
					// Removing a new delegate instance works because delegates compare equal by
					// target and method, so this detaches the handler added in EnsureScrollBars.
					VerticalBar.ScrollBarControl.LocationChanged -= new EventHandler(OnVerticalScrollBarChanged);
					HorizontalScrollBar.ScrollBarControl.LocationChanged -= new EventHandler(OnHorizontalScrollBarChanged);
					VerticalBar.Dispose(true);
					HorizontalScrollBar.Dispose(true);
                    if (ScrollTimer!=null)
                    {
                        ScrollTimer.Elapsed -= new ElapsedEventHandler(OnAutoScrollTimer);
                        ScrollTimer.Dispose();
                    }
					DetachStyleHandlers();
					foreach (C1DisplayColumn col in DisplayColumns2)
					{ col.Dispose(); }
					// NOTE:  We don't dispose of the style objects cause they're shared with
					//        the layout
					if(!BaseStyle.isBuiltIn && BaseStyle.store!=null)
						Grid.styleMap.RemoveStyle(BaseStyle.Name);
					if(!CaptionStyle3.isBuiltIn && CaptionStyle3.store!=null)
						Grid.styleMap.RemoveStyle(CaptionStyle3.Name);
					if(!EditStyle.isBuiltIn && EditStyle.store!=null)
						Grid.styleMap.RemoveStyle(EditStyle.Name);
					if(!CaptionStyle2.isBuiltIn && CaptionStyle2.store!=null)
						Grid.styleMap.RemoveStyle(CaptionStyle2.Name);
					if(!CellStyle.isBuiltIn && CellStyle.store!=null)
						Grid.styleMap.RemoveStyle(CellStyle.Name);
					if(!GroupStyle2.isBuiltIn && GroupStyle2.store!=null)
						Grid.styleMap.RemoveStyle(GroupStyle2.Name);
					if(!CaptionInactiveStyle.isBuiltIn && CaptionInactiveStyle.store!=null)
						Grid.styleMap.RemoveStyle(CaptionInactiveStyle.Name);
					if(!ComboStyle.isBuiltIn && ComboStyle.store!=null)
						Grid.styleMap.RemoveStyle(ComboStyle.Name);
					if(!CurrentCellStyle.isBuiltIn && CurrentCellStyle.store!=null)
						Grid.styleMap.RemoveStyle(CurrentCellStyle.Name);
					if(!EvenRowStyle2.isBuiltIn && EvenRowStyle2.store!=null)
						Grid.styleMap.RemoveStyle(EvenRowStyle2.Name);
					if(!FooterStyle2.isBuiltIn && FooterStyle2.store!=null)
						Grid.styleMap.RemoveStyle(FooterStyle2.Name);
					if(!ScrollStyle.isBuiltIn && ScrollStyle.store!=null)
						Grid.styleMap.RemoveStyle(ScrollStyle.Name);
					// For these three styles the map is checked first, so a name that is no longer
					// in the map is skipped.
					if(!CurrentRowStyle.isBuiltIn && CurrentRowStyle.store!=null && Grid.styleMap.ContainsStyle(CurrentRowStyle.Name))
						Grid.styleMap.RemoveStyle(CurrentRowStyle.Name);
					if(!SelectedStyle2.isBuiltIn && SelectedStyle2.store!=null && Grid.styleMap.ContainsStyle(SelectedStyle2.Name))
						Grid.styleMap.RemoveStyle(SelectedStyle2.Name);
					if(!InactiveStyle2.isBuiltIn && InactiveStyle2.store!=null && Grid.styleMap.ContainsStyle(InactiveStyle2.Name))
						Grid.styleMap.RemoveStyle(InactiveStyle2.Name);
				}
				// Set whether or not disposing was true, so a later Dispose(true) does nothing.
				disposed = true;
			}
		}
		#endregion

		/// <summary>
		/// Must remove exactly the handler that AttachStyleHandlers adds for each of the same eight
		/// styles. Otherwise a style keeps a reference to this view and keeps raising its handlers.
		/// </summary>
		internal virtual void DetachStyleHandlers()
		{
			CellStyle.Changed -= new Style.StyleChangedHandler(OnAppearanceChanged);
			CaptionStyle3.Changed -= new Style.StyleChangedHandler(OnStyleChanged);
			BaseStyle.Changed -= new Style.StyleChangedHandler(OnRepaintRequest);
			EditStyle.Changed -= new Style.StyleChangedHandler(OnSplitChanged);
			CaptionStyle2.Changed -= new Style.StyleChangedHandler(OnStyleChanged);
			CurrentRowStyle.Changed -= new Style.StyleChangedHandler(OnSplitChanged);
			SelectedStyle2.Changed -= new Style.StyleChangedHandler(OnAppearanceChanged);
			InactiveStyle2.Changed -= new Style.StyleChangedHandler(OnAppearanceChanged);
		}

		
		#region Properties

		/// <summary>
		/// Nothing is stored here. Get builds the string from FilterState on every call and set
		/// hands the value to LoadFilters. Hidden serialization keeps designer-generated code from
		/// writing it.
		/// </summary>
		[C1Description("View.FilterDefinition", "Gets or sets an XML string containing the current filter state.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[C1Category("Behavior")]
		public string FilterDefinition
		{ 
			get {return FilterState.SaveFilters();}
			set {FilterState.LoadFilters(value);} 
		}
		

		#endregion

		/// <summary>
		/// Needs Grid set, because the selection handlers take the Frame's selectedColumns and
		/// selectedRows and LoadExpandGlyphSize reads the Frame's glyphs. Both the Frame
		/// constructor and AttachFrame call it, so every call creates a new timer and new selection
		/// handlers, while EnsureScrollBars reuses existing bars.
		/// </summary>
		internal void InitializeLayout()
		{
			EnsureScrollBars();
			CreateEditors();
            ScrollTimer = new System.Timers.Timer(50d);
			ScrollTimer.Elapsed += new ElapsedEventHandler(OnAutoScrollTimer);
			LoadExpandGlyphSize();
			CellNavigator = new ColumnSelectionHandler(this, Grid.selectedColumns);
			ColumnSelection = new RowSelectionHandler(this, Grid.selectedRows);
			// Rows are built before UpdateLastVisibleColumn runs.
			InitializeRows(RowCount2);
			UpdateLastVisibleColumn();
		}

		/// <summary>
		/// AttachFrame uses this for the four styles whose parents are Frame selector, hot-heading
		/// or filter-bar styles. If destinationStyle has an empty meName, it scans the Frame's
		/// named styles for a GridStyle with no children whose parent is named sourceStyle.Name. It
		/// wraps that style in a new Style and records the name in meName, so later calls skip the
		/// scan. The parameter is passed by ref, so the view's own field is replaced.
		/// </summary>
		private void ResolveStyle(ref Style destinationStyle, Style sourceStyle)
		{
			if(destinationStyle.meName == string.Empty)
			{	
				Hashtable grids = Grid.styleMap.NamedStyles;
				GridStyle dom = null;
				foreach(DictionaryEntry de in grids )
				{
					dom = de.Value as GridStyle;
					if(dom!=null && dom.Children.Count==0 && dom.Parent!=null && dom.Parent.GetName()==sourceStyle.Name)
					{
						dom.GetName();
						break;
					}
				} 
				// If no entry matches, dom holds the last value the loop assigned, or null when
				// the named-style table is empty.
				destinationStyle = new Style(dom, sourceStyle.ownerFrame);
				destinationStyle.meName = destinationStyle.Name;
			}
			// Runs in both cases, so a style that was already resolved is still rebound to the
			// current Grid.
			destinationStyle.AttachFrame(Grid);
		}

		// Resets every nested style to it's own parent(in the current grid)
		internal virtual void AttachFrame(Frame newParent)
		{
			// Grid is set first because ResolveStyle, the column rebind and InitializeLayout all
			// read it. Styles are attached before the columns rebind and before the heights are
			// measured.
			Grid=newParent;

			BaseStyle.AttachFrame(newParent);
			CellStyle.AttachFrame(newParent);
			CaptionStyle2.AttachFrame(newParent);
			CaptionInactiveStyle.AttachFrame(newParent);
			GroupStyle2.AttachFrame(newParent);
			ComboStyle.AttachFrame(newParent);
			CurrentCellStyle.AttachFrame(newParent);
			EvenRowStyle2.AttachFrame(newParent);
			FooterStyle2.AttachFrame(newParent);
			CaptionStyle3.AttachFrame(newParent);
			EditStyle.AttachFrame(newParent);
			ScrollStyle.AttachFrame(newParent);

            // These four styles are re-resolved by name in the Frame's style map instead of being
            // attached in place.
            ResolveStyle(ref CurrentRowStyle, Grid.rowSelectorStyle);
            ResolveStyle(ref SelectedStyle2, Grid.columnSelectorStyle);
            ResolveStyle(ref InactiveStyle2, Grid.headingHotStyle);
            ResolveStyle(ref FilterStyle, Grid.filterBarStyle);

			foreach(C1DisplayColumn dc in DisplayColumns2)
			{	dc.Rebind(this);	}
			InitializeLayout();

			// Heights are measured only when still zero, so heights that were copied or loaded
			// earlier are kept.
			if (CellHeight == 0)
				CellHeight = Grid.MeasureStyleHeight(CaptionStyle3);
			if (CaptionHeight2 == 0)
				CaptionHeight2 = Grid.MeasureStyleHeight(CaptionStyle2);
			if (CaptionHeight3 == 0)
				CaptionHeight3 = Grid.MeasureStyleHeight(CaptionStyle3);

			isInitializing = false;
			AttachStyleHandlers();
			// Example: if the width captured at construction was 17 and RightToLeftOffset is still
			// 17, it becomes the current system width. If it had been set to 20, it stays 20.
			if (RightToLeftOffset == DefaultScrollBarWidth)
				RightToLeftOffset = SystemInformation.VerticalScrollBarWidth;
		}

		/// <summary>
		/// Four handlers are shared. OnAppearanceChanged serves the cell, selected and inactive
		/// styles, OnStyleChanged the two caption styles, OnSplitChanged the edit and current-row
		/// styles, and OnRepaintRequest the base style. Each call adds another subscription, so
		/// calls must be paired with DetachStyleHandlers.
		/// </summary>
		internal virtual void AttachStyleHandlers()
		{
			CellStyle.Changed += new Style.StyleChangedHandler(OnAppearanceChanged);
			CaptionStyle3.Changed += new Style.StyleChangedHandler(OnStyleChanged);
			BaseStyle.Changed += new Style.StyleChangedHandler(OnRepaintRequest);
			EditStyle.Changed += new Style.StyleChangedHandler(OnSplitChanged);
			CaptionStyle2.Changed += new Style.StyleChangedHandler(OnStyleChanged);
			CurrentRowStyle.Changed += new Style.StyleChangedHandler(OnSplitChanged);
			SelectedStyle2.Changed += new Style.StyleChangedHandler(OnAppearanceChanged);
			InactiveStyle2.Changed += new Style.StyleChangedHandler(OnAppearanceChanged);
		}

		#region Initialization

		/// <summary>
		/// Each view style is an unnamed child of a Frame style and so inherits the Frame's
		/// settings until a value is overridden. CaptionStyle3 is the only one whose parent is a
		/// view style, CellStyle, which therefore has to be created first. Handlers are attached
		/// only after all sixteen styles exist.
		/// </summary>
		private void CreateStyles()
		{
			BaseStyle = Style.CreateChildStyle(null, Grid.m_styleNormal);
			CellStyle = Style.CreateChildStyle(null, Grid.headingStyle);
			CaptionStyle2 = Style.CreateChildStyle(null, Grid.footerStyle);
			CaptionInactiveStyle = Style.CreateChildStyle(null, Grid.inactiveStyle);
			GroupStyle2 = Style.CreateChildStyle(null, Grid.editorStyle);
			ComboStyle = Style.CreateChildStyle(null, Grid.selectedStyle);
			CurrentCellStyle = Style.CreateChildStyle(null, Grid.highlightRowStyle);
			EvenRowStyle2 = Style.CreateChildStyle(null, Grid.evenRowStyle);
			FooterStyle2 = Style.CreateChildStyle(null, Grid.oddRowStyle);
			CaptionStyle3 = Style.CreateChildStyle(null, CellStyle);
			EditStyle = Style.CreateChildStyle(null, Grid.recordSelectorStyle);
			ScrollStyle = Style.CreateChildStyle(null, Grid.groupStyle);
			CurrentRowStyle = Style.CreateChildStyle(null, Grid.rowSelectorStyle);
			SelectedStyle2 = Style.CreateChildStyle(null, Grid.columnSelectorStyle);
			InactiveStyle2 = Style.CreateChildStyle(null, Grid.headingHotStyle);
			FilterStyle = Style.CreateChildStyle(null, Grid.filterBarStyle);
			AttachStyleHandlers();
		}

		/// <summary>
		/// Does nothing without a Frame. Otherwise it creates a fresh text editor host as
		/// DefaultEditor and replaces SecondaryEditor. The old secondary host control is first
		/// removed from the Frame and disposed, so repeated calls through InitializeLayout leave
		/// only one date-time picker in the Frame's controls.
		/// </summary>
		private void CreateEditors()
		{
			if (Grid != null)
			{
				DefaultEditor = new EmbeddedEditorHost(new GridTextEditor());
				if (SecondaryEditor != null)
				{
					Grid.Controls.Remove(SecondaryEditor.HostControl);
					SecondaryEditor.HostControl.Dispose();
				}
				SecondaryEditor = new EmbeddedEditorHost(new DateTimeEditorPicker());
			}
		}

		/// <summary>
		/// Copies the size and style of each scroll bar. Each copy is skipped when either view
		/// lacks that bar.
		/// </summary>
		private void CopyLayoutFrom(View aView)
		{
			EnsureScrollBars();
			if (aView.VerticalBar != null && VerticalBar != null)
			{
				VerticalBar.Width = aView.VerticalBar.Width;
				VerticalBar.Style = aView.VerticalBar.Style;
			} 
			if (aView.HorizontalScrollBar != null && HorizontalScrollBar != null)
			{
				HorizontalScrollBar.Height = aView.HorizontalScrollBar.Height;
				HorizontalScrollBar.Style = aView.HorizontalScrollBar.Style;
			} 
		}

		/// <summary>
		/// Each bar is created once, and its LocationChanged is hooked at that point, so later
		/// calls reuse the bars without subscribing again. Every call hides both bars. Their
		/// controls are added to the Frame only when one is set.
		/// </summary>
		private void EnsureScrollBars()
		{
			if (VerticalBar == null)
			{
				VerticalBar = new C1.Win.GaldaTia.Util.VBar(this);			
				VerticalBar.ScrollBarControl.LocationChanged += new EventHandler(OnVerticalScrollBarChanged);
			}            

			if (HorizontalScrollBar == null)
			{
				HorizontalScrollBar = new C1.Win.GaldaTia.Util.HBar(this);
				HorizontalScrollBar.ScrollBarControl.LocationChanged += new EventHandler(OnHorizontalScrollBarChanged);
			}
			VerticalBar.Visible = false;
			HorizontalScrollBar.Visible = false;
			if (Grid != null)
			{
				Grid.Controls.Add(VerticalBar.ScrollBarControl);
				Grid.Controls.Add(HorizontalScrollBar.ScrollBarControl);
			}
		}

		/// <summary>
		/// Needs Grid and assumes the expanded glyph is a Bitmap, since the direct cast throws
		/// otherwise. GetGroupByIndentWidth multiplies this width by the number of grouped columns.
		/// </summary>
		private void LoadExpandGlyphSize()
		{
			Bitmap bmp = (Bitmap)Grid.Glyphs[GlyphType.Expanded];
			ExpandGlyphSize = bmp.Size;
		}

		#endregion

		/// <summary>
		/// Always returns an empty string, whatever the view's state.
		/// </summary>
		public override string ToString()
		{
            return "";
		}
		
		#region Editor support

		/// <summary>
		/// Hides the editor and removes each of the eleven handlers that AttachEditorEvents adds.
		/// The two lists must stay in step. Does nothing when Grid or the editor is null.
		/// </summary>
		private void DetachEditorEvents(EmbeddedEditorHost editor)
		{
			if (Grid != null && editor!=null)
			{
				editor.HideEditor();
				editor.HostControl.MouseDown -= new MouseEventHandler(OnEditorMouseDown);
				editor.HostControl.MouseMove -= new MouseEventHandler(OnEditorMouseMove);
				editor.HostControl.MouseUp -= new MouseEventHandler(OnEditorMouseUp);
                editor.HostControl.MouseWheel -= new MouseEventHandler(OnEditorMouseWheel);
				editor.HostControl.Click -= new EventHandler(OnEditorClick);
                editor.HostControl.DoubleClick -= new EventHandler(OnEditorDoubleClick);
                editor.HostControl.TextChanged -= new EventHandler(OnEditorTextChanged);
                editor.HostControl.KeyDown -= new KeyEventHandler(OnEditorKeyDown);
                editor.HostControl.KeyPress -= new KeyPressEventHandler(OnEditorKeyPress);
				editor.HostControl.KeyUp -= new KeyEventHandler(OnEditorKeyUp);
				editor.HostControl.Leave -= new EventHandler(OnEditorLeave);
			}
		}

		/// <summary>
		/// Detaching first makes repeated calls safe to stack: removing a handler that is not
		/// subscribed has no effect, so afterwards each handler is subscribed exactly once. It also
		/// hides the editor and makes the Frame the host control's parent before the handlers are
		/// hooked.
		/// </summary>
		private void AttachEditorEvents(EmbeddedEditorHost editor)
		{
			DetachEditorEvents(editor);
			if (Grid != null && editor!=null)
			{
				DetachEditorEvents(editor);
				editor.HostControl.Parent = Grid;
				editor.HostControl.MouseDown += new MouseEventHandler(OnEditorMouseDown);
				editor.HostControl.MouseMove += new MouseEventHandler(OnEditorMouseMove);
				editor.HostControl.MouseUp += new MouseEventHandler(OnEditorMouseUp);
                editor.HostControl.MouseWheel += new MouseEventHandler(OnEditorMouseWheel);
				editor.HostControl.Click += new EventHandler(OnEditorClick);
                editor.HostControl.DoubleClick += new EventHandler(OnEditorDoubleClick);
				editor.HostControl.TextChanged += new EventHandler(OnEditorTextChanged);
				editor.HostControl.KeyDown += new KeyEventHandler(OnEditorKeyDown);
                editor.HostControl.KeyPress += new KeyPressEventHandler(OnEditorKeyPress);
				editor.HostControl.KeyUp += new KeyEventHandler(OnEditorKeyUp);
                editor.HostControl.Leave += new EventHandler(OnEditorLeave);
            }
		}

        /// <summary>
        /// The Frame's KeyDown runs first and can stop all further handling by setting Handled.
        /// Delete, F2, and F4 on a combo column are then handled as edit keys. When the editor
        /// reports that the key ends editing, Tab may leave the grid or move to the next cell, and
        /// Return is passed on as a KeyPress. isInKeyHandler stays true throughout, which lets
        /// OnEditorLeave ignore focus changes caused here.
        /// </summary>
        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            // Reset on every key down. Its setter is private, so only this class changes it.
            KeyHandling = false;
            isInKeyHandler = true;

            try
            {
                Grid.ForwardKeyDown(e);
                if (e.Handled)
                {
                    return;
                }

                if (e.KeyData == Keys.Delete)
                {
                    // When ProcessEditKey returns false, the Delete is marked handled and the
                    // editor control does not process it. DeleteHandled is set either way.
                    e.Handled = !ProcessEditKey('\0');
                    DeleteHandled = true;
                    return;
                }

                if (e.KeyValue == 18 && IsDropDownOpen)
                {
                    e.Handled = true;
                }

                if ((e.KeyData == Keys.F4 && HasCombo()) || e.KeyData == Keys.F2)
                {
                    HandleEditKeyDown(e);
                    e.Handled = true;
                }

                // Both the field and the Frame's check must report an open dropdown. For a
                // multi-select filter, the key then goes to the filter dropdown control instead of
                // the editor.
                if (IsDropDownOpen && IsDropdownOpen())
                {
                    var pdcol = DisplayColumns2[CurrentColumn].m_dataCol;
                    if (pdcol.FilterMultiSelect)
                    {
                        var lds = pdcol.filterDropdownControl;
                        if (lds != null)
                        {
                            lds.ForwardAltKeyToParent(e);
                            e.Handled = true;
                        }
                    }
                }


                if (ActiveEditor.C1EditorKeyDownFinishEdit(e))
                {
                    // Strips the modifier bits so Tab is recognised with any of them. For example,
                    // Shift+Tab becomes Keys.Tab, and shift is taken from the original KeyData.
                    Keys ekd = e.KeyData & ~(Keys.Shift | Keys.Control | Keys.Alt);
                    if (ekd == Keys.Tab)
                    {
                        bool shift = (e.KeyData & Keys.Shift) != 0;
                        // This branch runs when the Frame will not let Tab leave the grid. If a
                        // sibling control exists and tab action is control or column navigation,
                        // editing ends (except with a floating editor) and focus moves only if
                        // that succeeds. With no sibling and a floating editor, the Tab is
                        // swallowed. Otherwise a successful exit sends a left or right arrow to
                        // move to the adjacent cell.
                        if (!Grid.CanTabOut(shift))
                        {
                            // Tells OnEditorKeyPress to swallow the '\t' character that follows
                            // this key down.
                            TabPressed = true;
                            Control sibling = Grid.FindNextControl(!shift);
                            if (sibling != null && (Grid.tabAction == TabActionEnum.ControlNavigation || Grid.tabAction == TabActionEnum.ColumnNavigation))
                            {
                                bool result = true;
                                e.Handled = true;
                                if (Marquee != MarqueeEnum.FloatingEditor)
                                    result = ExitEdit();
                                if (result)
                                    sibling.Focus();
                                return;
                            }
                            else if (sibling == null && Marquee == MarqueeEnum.FloatingEditor)
                            {
                                e.Handled = true;
                                return;
                            }
                            else if (TryExitEdit(true, true))
                            {
                                MarqueeActive = true;
                                // SendKeys queues the arrow keystroke to the active window.
                                // MarqueeActive is set before the keystroke arrives.
                                System.Windows.Forms.SendKeys.Send(shift ? "{left}" : "{right}");
                            }
                            e.Handled = true;
                            return;
                        }
                    }
                    // Make RETURN process it's own way, through KeyPress.
                    if (ekd == Keys.Return)
                    {
                        var pkpea = new KeyPressEventArgs('\r');
                        HandleKeyPress(pkpea);
                        e.Handled = true;
                    }

                    // Runs for Return as well, after the synthetic KeyPress, so Return is
                    // processed both as a character and as an edit key.
                    HandleEditKeyDown(e);
                    e.Handled = true;
                }
            }
            finally
            {
                isInKeyHandler = false;
            }
        }

        /// <summary>
        /// Swallows the Tab character when the key down already handled Tab. TabPressed is cleared
        /// on every key press, so it covers one character only.
        /// </summary>
        private void OnEditorKeyPress(object sender, KeyPressEventArgs e)
        {
            isInKeyHandler = true;
            try
            {
                if (TabPressed && e.KeyChar == '\t')
                {
                    TabPressed = false;
                    e.Handled = true;
                    return;
                }
                TabPressed = false;

                // fire grid's key press - if not already fired
                if (!IsKeyEditPending)
                {
                    Grid.ForwardKeyPress(e);
                }
                // IsKeyEditPending covers a single key press. It is cleared here whether or not
                // the Frame event was skipped.
                IsKeyEditPending = false;

                if (!e.Handled)
                {
                    // Opens the dropdown on the first typed character of an auto-dropdown combo
                    // column. Escape and Return are excluded, and nothing happens if the dropdown
                    // is already open.
                    if (e.KeyChar != (char)Keys.Escape && e.KeyChar != (char)Keys.Return && HasCombo() && !IsDropDownOpen && DisplayColumns2[CurrentColumn].AutoDropDown)
                    {
                        if (!IsDropdownOpen() || DisplayColumns2[CurrentColumn].DataColumn.IsFilterDropdownActive)
                            OpenDropDown(true);
                    }

                    HandleKeyPress(e);
                    IsDropDownRequestedAlt = false;
                }
            }
            finally
            {
                isInKeyHandler = false;
            }
        }

		private void OnEditorKeyUp(object sender, KeyEventArgs e)
		{
			Grid.ForwardKeyUp(e);
		}

        /// <summary>
        /// True only while OnEditorTextChanged runs, including the calls it makes to commit and to
        /// type-ahead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal bool EditorTextChanging { get; private set; }

		/// <summary>
		/// In floating-editor mode, typing on the add-new row first asks the Frame to add a record
		/// and stops if that fails. The text is then committed with layout suspended. Combo columns
		/// that allow typing run HandleCharInput when there is text and HandleTypeAhead when the
		/// editor is empty. The finally block clears EditorTextChanging even if a step throws.
		/// </summary>
		private void OnEditorTextChanged(object sender, EventArgs e)
		{
            EditorTextChanging = true;
            try
            {
                if (Marquee == MarqueeEnum.FloatingEditor && OnAddNewRow())
                {
                    if (!Grid.AddNewRec())
                    {
                        return;
                    }
                }
                LayoutSuspended = true;
                CommitEdit(true);
                if (HasCombo() && !IsComboReadOnly)
                {
                    if (ActiveEditor.Text != editText || ActiveEditor.Text == "")
                    {
                        if (ActiveEditor.Text.Length > 0)
                        {
                            HandleCharInput('\0');
                        }
                        else
                        {
                            HandleTypeAhead('\0');
                        }
                    }
                }
                editText = string.Empty;
            }
            finally
            {
                EditorTextChanging = false;
            }
		}

		/// <summary>
		/// While a dropdown is open, the wheel scrolls that dropdown. Combo-box presentations, and
		/// filter dropdowns on columns without their own DropDown, use the column's filter dropdown
		/// control; otherwise the column's DropDown is used. Handled is set only for
		/// HandledMouseEventArgs. With no matching dropdown nothing happens, and with no dropdown
		/// open the raw event goes to the Frame.
		/// </summary>
		internal void OnEditorMouseWheel(object sender, MouseEventArgs e)
		{
			if (IsDropDownOpen)
			{
				C1TrueDBDropdown dropDown = null;
				C1DataColumn col = DisplayColumns2[CurrentColumn].m_dataCol;
				if(col.ValueItems.Presentation==PresentationEnum.ComboBox ||
                    col.ValueItems.Presentation == PresentationEnum.SortedComboBox ||
					(col.DropDown == null && IsDropdownOpen())
					)
				{
					dropDown = col.filterDropdownControl;
				}
				else if(col.DropDown!=null)
				{dropDown = col.DropDown;}

				if (dropDown != null)
				{
					dropDown.viewManager.ForwardMouseWheel(e);
					if (e is HandledMouseEventArgs)
					{
						((HandledMouseEventArgs)e).Handled = true;
						return;
					}
				}
			}
			else
			{
				Grid.ForwardMouseWheelRaw(e);
			}
		}

        /// <summary>
        /// Ignored while a multiline text editor is switching modes, while a key handler runs, and
        /// during a Frame mouse-down, since those move focus as part of their own work. Otherwise
        /// editing ends.
        /// </summary>
        private void OnEditorLeave(object sender, EventArgs e)
		{
			if(ActiveEditor!=null && ActiveEditor.HostControl is GridTextEditor && ((GridTextEditor)ActiveEditor.HostControl).IsMultilineChanging)
			{				
				return;    
			}
			if (!isInKeyHandler && !Grid.inMouseDown)
			{
				// Compares the two values as strings, so EditValue 5 and editor value "5" count as
				// equal, and null counts as equal to an empty string because Convert.ToString
				// returns empty for null.
				LayoutSuspended = string.Compare(Convert.ToString(EditValue), Convert.ToString(ActiveEditor.C1EditorGetValue())) != 0;
				TryExitEdit(true, true);
			}
		}

		/// <summary>
		/// Answers from the Frame's CanSkipRowChange. It is independent of the IsDropDownOpen
		/// field, which some callers test as well.
		/// </summary>
		private bool IsDropdownOpen()
		{
			return Grid.CanSkipRowChange();
		}

        private void OnEditorClick(object sender, EventArgs e)
        {
            Grid.ForwardClick();
        }

		/// <summary>
		/// Re-bases the point from the editor control to the Frame's client area through screen
		/// coordinates. For example, an editor whose client origin is at (100, 40) in the Frame
		/// turns a click at (5, 3) into (105, 43).
		/// </summary>
		private MouseEventArgs ToClientMouseArgs(Control control, MouseEventArgs e)
		{
			Point dp = new Point(e.X, e.Y);
			dp = control.PointToScreen(dp);
			dp = Grid.PointToClient(dp);
			return new MouseEventArgs(e.Button, e.Clicks, dp.X, dp.Y, e.Delta);
		}

		/// <summary>
		/// The mouse handlers below pass Frame-relative coordinates, so the Frame hit-tests editor
		/// clicks as if they were on the grid itself.
		/// </summary>
		private void OnEditorMouseDown(object sender, MouseEventArgs e)
		{
			Grid.ForwardMouseDown(ToClientMouseArgs((Control)sender, e));
		}

		private void OnEditorMouseUp(object sender, MouseEventArgs e)
		{
			Grid.ForwardMouseUp(ToClientMouseArgs((Control)sender, e));
		}

		private void OnEditorMouseMove(object sender, MouseEventArgs e)
		{
			Grid.ForwardMouseMove(ToClientMouseArgs((Control)sender, e));
		}
		
		private void OnEditorDoubleClick(object sender, EventArgs e)
        {
            Grid.ForwardDoubleClick(); 
        }

		#endregion

        #region rectangle functions

        /// <summary>
        /// Returns the left x of display column aX. Left to right, it is ClientBounds.Left + CellX
        /// + SplitSizeBoxWidth, and columns after FrozenColumnCount also shift by FrozenOffset
        /// minus ColumnScrollOffset. Example: Left 0, CellX 200, split width 20, FrozenOffset 0 and
        /// scroll 50 give 220 for a frozen column and 170 for a scrolled one. Right to left, the
        /// position is mirrored from FrozenRect.Right or DataRect.Right.
        /// </summary>
        internal int GetColumnLeft2(int aX)
		{
			C1DisplayColumn cd = DisplayColumns2[aX];
			int x = ClientBounds.Left + cd.CellX;
			if (IsRightToLeft)
            {
                if (aX <= FrozenColumnCount)
                {
                    x = FrozenRect.Right - cd.CellX - cd.Width;
                }
                else
                {
                    x = DataRect.Right - cd.CellX - cd.Width + ColumnScrollOffset;
                    // With split columns narrower than DataRect, the last visible column is pinned
                    // to DataRect.Left, matching the extra width GetColumnWidth gives that column.
                    if (HasSplitColumns && HorizontalScrollRange < DataRect.Width
                        && aX == FindPrevVisibleColumn(ColumnCount - 1))
                    {
                        x = DataRect.Left;
                    }
                }
            }
            else
            {
                x += SplitSizeBoxWidth;

                if (aX > FrozenColumnCount)
                {
                    x += FrozenOffset - ColumnScrollOffset;
                }
            }
			
            return x; 
		}

		/// <summary>
		/// Returns the strip of width SplitSizeBoxWidth at the left edge (right edge in
		/// right-to-left mode) for a row code. A code of 0 or more is a data row placed by
		/// GetRowTop, -1 is the header at CellHeight, -2 is the filter bar, and any other negative
		/// code is the footer at FooterRect.Top. The header and filter bar keep the y of
		/// HeaderBounds.
		/// </summary>
		internal virtual Rectangle GetRowBounds(int aRow)
		{
			Rectangle rect = HeaderBounds;

			if(aRow >=0)
			{
				rect = DataRect;
				rect.Height = GetRowHeight(aRow);
				rect.Y = GetRowTop(aRow);
            }
			else if (aRow == -1)
			{	rect.Height = CellHeight;	}
			else if (aRow == -2)
			{	rect.Height = Grid.FilterBarHeight;	}
			else
			{
				rect.Height = CaptionHeight2;
				rect.Y = FooterRect.Top;
			}

			rect.X = ClientBounds.X;
			if (IsRightToLeft) 
			{
                rect.X = ClientBounds.Right - SplitSizeBoxWidth;
			}

            rect.Width = SplitSizeBoxWidth;
			return rect;
		}

        /// <summary>
        /// Keeps only the rightmost slice of rect that is as wide as the Frame's error icon. For
        /// example, X 10 and width 100 with a 16-pixel icon give X 94 and width 16.
        /// </summary>
        internal Rectangle AdjustForScrollBar(Rectangle rect)
        {
            int width = Grid.errorIcon.Width;
            rect.X = rect.Right - width;
            rect.Width = width;
            return rect;
        }

        /// <summary>
        /// Empty when column headers are hidden or aDC is negative. Columns up to FrozenColumnCount
        /// take y from FrozenBounds and the others from HeaderBounds, and x comes from
        /// GetColumnLeft2.
        /// </summary>
        internal virtual Rectangle GetHeaderCellRect(int aDC)
        {
            if (!HasColumnHeaders || aDC < 0)
            {
                return Rectangle.Empty;
            }
            Rectangle rect = Rectangle.Empty;
            if (aDC <= FrozenColumnCount)
            {
                rect = FrozenBounds;
            }
            else
            {
                rect = HeaderBounds;
            }
            rect.Height = CellHeight;
            rect.Width = GetColumnWidth(aDC);
            rect.X = GetColumnLeft2(aDC);
            return rect;
        }

        /// <summary>
        /// Empty when there is no footer. Otherwise it follows the header rule, using
        /// FooterSelectorBounds for frozen columns, FooterRect for the rest, and CaptionHeight2 as
        /// the height.
        /// </summary>
        internal virtual Rectangle GetFooterCellRect(int aDC)
		{
			Rectangle rect = Rectangle.Empty;
			if (!HasFooter)
			{
				return rect;
			}

			if (aDC <= FrozenColumnCount)
			{
				rect = FooterSelectorBounds;
			}
			else
			{
				rect = FooterRect;
			}
			rect.Height = CaptionHeight2;
			rect.Width = GetColumnWidth(aDC);
			rect.X = GetColumnLeft2(aDC);

			return rect;
		}

        /// <summary>
        /// The base view adds no per-row offset. Overrides can return one for the given row and top
        /// row.
        /// </summary>
        internal virtual int GetCellOffset(int aRow, int topRow)
        {
            return 0;
        }

        internal int GetRowOffset(int aRow)
        {
            return GetCellOffset(aRow, TopRow);
        }

        /// <summary>
        /// The row top is DataRect.Top + the row's OffsetY - topOffset. For example, 30 + 120 - 40
        /// = 110. Rows outside Rows2 return 0, not a position.
        /// </summary>
        internal int ComputeRowTop(int aRow, int topOffset)
        {
            if (aRow >= Rows2.Count || aRow < 0)
            {
                return 0;
            }
            return DataRect.Top + Rows2[aRow].OffsetY - topOffset;
        }

        internal virtual int GetRowTop(int aRow)
        {
            return ComputeRowTop(aRow, TopRow);
        }

        /// <summary>
        /// Hidden rows other than row 0 have height 0. Rows outside Rows2 or RowCount2 get the
        /// default RowHeight. With individual row sizing and a positive stored height, the result
        /// is that height plus one grid line, so 18 with a 1-pixel line gives 19.
        /// </summary>
        internal virtual int GetRowHeight(int aRow)
        {
            if (aRow > 0 && Rows2.Count > aRow && !Rows2[aRow].IsShown)
            {
                return 0;
            }
            if (aRow < 0 || aRow > RowCount2 - 1 || Rows2.Count == 0 || aRow >= Rows2.Count)
            {
                return RowHeight;
            }
            int height = RowHeight;
            if (RowSizing == RowSizingEnum.IndividualRows && Rows2[aRow].Height > 0 && Rows2[aRow].IsShown)
            {
                height = Rows2[aRow].Height + GridLineStyle.LineWidth;
            }
            return height;
        }

        internal virtual Rectangle GetCellBounds2(int aRow, int aDC)
        {
            Rectangle rect = GetCellRect2(aRow, aDC);
            return rect;
        }

        /// <summary>
        /// Builds the editor area in four steps: cell bounds, then the style's inner rectangle,
        /// then that width less the button allowance, then a clip to the frozen or the data area.
        /// The clip keeps the editor out of the other region when the cell is partly scrolled.
        /// </summary>
        internal virtual Rectangle GetEditorBounds(Style style)
        {
            C1DisplayColumn col = DisplayColumns2[CurrentColumn];
            Rectangle rect = GetCellBounds2(CurrentRow, CurrentColumn);
            rect = style.GetCellRectangle(rect);
            rect.Width -= GetScrollBarAllowance(CurrentRow, CurrentColumn, col.Button, col.ButtonAlways, true);
            if (CurrentColumn <= FrozenColumnCount)
            {
                rect.Intersect(FrozenRect);
            }
            else
            {
                rect.Intersect(DataRect);
            }
            return rect;
        }

        /// <summary>
        /// The style is looked up with the cell's current text, and the data returned for the cell
        /// must be non-null for ToString.
        /// </summary>
        internal Rectangle GetActiveCellBounds()
        {
            C1DisplayColumn col = DisplayColumns2[CurrentColumn];
            object data = GetData(CurrentRow, col, -1);
            Style style = GetCellStyle(CurrentRow, CurrentColumn, data.ToString(), false);
            return GetEditorBounds(style);
        }

		/// <summary>
		/// Leaves out the column divider and the bottom grid line. A 100x20 cell with 1-pixel lines
		/// gives 99x19, and in right-to-left mode X also moves right by the divider width.
		/// </summary>
		internal virtual Rectangle GetCellRect2(int aRow, int aDC)
		{
            Rectangle rect = ComputeCellRect(aRow, aDC);
            C1DisplayColumn col = DisplayColumns2[aDC];
            rect.Width -= col.ColumnDivider.LineWidth;
            if (IsRightToLeft)
            {
                rect.X += col.ColumnDivider.LineWidth;
            }
            rect.Height -= GridLineStyle.LineWidth;
            return rect;
        }

        /// <summary>
        /// Here, as in GetFullCellArea, the rectangle includes the divider and the grid line.
        /// Overrides can change either method separately.
        /// </summary>
        internal virtual Rectangle GetCellArea(int aRow, int aDC)
        {
            Rectangle rect = ComputeCellRect(aRow, aDC);
            return rect;
        }

        internal virtual Rectangle GetFullCellArea(int aRow, int aDC)
        {
            Rectangle rect = ComputeCellRect(aRow, aDC);
            return rect;
        }

        /// <summary>
        /// Returns an empty rectangle when the display column slot is null. Position and size come
        /// from the row and column helpers above.
        /// </summary>
        internal virtual Rectangle ComputeCellRect(int aRow, int aDC)
        {
            Rectangle rect = Rectangle.Empty;
            if (DisplayColumns2[aDC] == null)
            {
                return Rectangle.Empty;
            }
            rect.Y = GetRowTop(aRow);
            rect.Height = GetRowHeight(aRow);
            rect.Width = GetColumnWidth(aDC);
            if (DisplayColumns2[aDC] == null)
            {
                return Rectangle.Empty;
            }

            rect.X = GetColumnLeft2(aDC);
            return rect;
        }

		internal virtual int GetGroupOffset(C1DisplayColumn col)
		{ return 0; }

		/// <summary>
		/// Applies the cell's style insets to its bounds, without the current-row or selection
		/// variants.
		/// </summary>
		internal Rectangle GetCellStyleRect(int aRow, int aDC)
		{
			Rectangle rect = GetCellBounds2(aRow, aDC);
			return GetCellStyle(aRow, DisplayColumns2[aDC], false, false).GetCellRectangle(rect);
		}

        /// <summary>
        /// Non-zero only for a GroupByView. For example, a 16-pixel glyph and 3 grouped columns
        /// give 48.
        /// </summary>
        internal int GetGroupByIndentWidth()
        {
            int width = 0;
            GroupByView view = this as GroupByView;
            if (view != null)
            {
                width = view.ExpandGlyphSize.Width * view.GroupedColumns.Count;
            }
            return width;
        }

        /// <summary>
        /// The result is the column width plus its divider. With split columns narrower than
        /// DataRect, the last visible column takes up the gap. For example, DataRect width 500 and
        /// range 420 add 80, less the group-by indent in left-to-right mode.
        /// </summary>
        internal int GetColumnWidth(int aDC)
		{
            C1DisplayColumn cd = DisplayColumns2[aDC];
            int width = cd.Width + cd.ColumnDivider.LineWidth;
            if(HasSplitColumns && HorizontalScrollRange < DataRect.Width && aDC == FindPrevVisibleColumn(ColumnCount - 1))
            {
                width += DataRect.Width - HorizontalScrollRange;
                if (!IsRightToLeft)
                {
                    width -= GetGroupByIndentWidth();
                }
            }
            return width;
        }

        #endregion

        /// <summary>
        /// Cleared at the start of every editor key down. The setter is private, so only this class
        /// can change it.
        /// </summary>
        internal bool KeyHandling
        {
            get
            {
                return keyHandling;
            }
            private set
            {
                keyHandling = value;
            }
        }
    }
}
