/*
 * Implements one scrollable pane of a list or grid that a host Frame owns, covering layout,
 * painting, hit testing, scrolling, column and row resizing, column moves, selection, keyboard
 * navigation and click editing. RecalculateLayout fills ClientBounds into the header, data and
 * footer rectangles, gives each display column an OffsetX and each row state a Y, and then sizes
 * the scroll bars. PaintView and the hit tests read that geometry together with ScrollLeft and
 * TopRowOffset. Mouse and key handlers change CurrentRow, CurrentColumn and the scroll offsets,
 * then invalidate host regions. The first/last row and column caches must go back to -1 whenever
 * an offset or the layout changes. Key moves run twice: first to record the target in
 * Host.Formatter, then, unless BeforeRowColChange is cancelled, to apply it.
 */
namespace C1.Win.CybeLor.ListBase
{
	#region Base imports
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	#endregion

	[TypeConverter(typeof(GenericTypeConverter))]
	public class View : IDisposable
	{
		#region fields

		internal const int ResizeHitMargin = 3;
		/// <summary>
		/// The owning frame, which supplies row count, selection lists, images, styles, scroll bar
		/// parent and invalidation. The Frame-taking and copying constructors set it, and
		/// RebindHost sets it for views built with the parameterless constructor; most members use
		/// it without a null check.
		/// </summary>
		internal Frame Host;
		/// <summary>
		/// Set once by Dispose(bool) so that a second Dispose call does nothing.
		/// </summary>
		private bool disposed;
		internal int NestLevel;
		/// <summary>
		/// The display columns of this pane in display order; a column index anywhere in this class
		/// is an index into this collection.
		/// </summary>
		internal C1DisplayColumnCollection DisplayColumns2;
		/// <summary>
		/// Declared here but not assigned by any member of this class.
		/// </summary>
		internal C1DisplayColumnCollection ShadowColumns;
		/// <summary>
		/// The pane's rectangle in host client coordinates; the ClientRect setter stores it and may
		/// first resize columns proportionally.
		/// </summary>
		internal Rectangle ClientBounds;
		/// <summary>
		/// HeaderArea, DataArea and FooterArea are derived from ClientBounds by ComputeLayout;
		/// DataArea excludes title, headers, footers, record selectors and visible scroll bars.
		/// </summary>
		internal Rectangle HeaderArea;
		internal Rectangle DataArea;
		internal Rectangle FooterArea;
		/// <summary>
		/// Header band height, set to the header font height plus 4 pixels by the constructors,
		/// RebindHost and OnHeaderFontChanged.
		/// </summary>
		internal int HeaderHeight;
		internal int TitleHeight;
		internal bool ShowColumnFooters;
		internal int FooterHeight;
		/// <summary>
		/// Set by DrawCell while painting and read by drawMarquee to decide whether a focus marker
		/// is drawn.
		/// </summary>
		internal bool MarqueeActive;
		internal Style CellStyle;
		internal Style HeaderStyle;
		internal Style RecordSelectorStyle2;
		internal Style FooterStyle2;
		internal Style BaseStyle;
		internal Style DisabledCellStyle;
		internal Style CurrentCellStyle;
		internal Style SelectedRowStyle;
		internal Style EvenRowStyle2;
		internal Style OddRowStyle2;
		internal Style SpecialStyle;
		/// <summary>
		/// Refilled once per painted row by drawCells through the FetchRowStyle event, then layered
		/// in by BuildCellStyle while RowStyleFetching is true.
		/// </summary>
		internal Style FetchedRowStyle;
		/// <summary>
		/// Flags of the sides on which DrawBorder paints a 3D edge; zero paints no border.
		/// </summary>
		private Border3DSide borderSide;
		internal bool AlternatingRows;
		internal bool RowStyleFetching;
		internal bool ShowRecordSelector;
		/// <summary>
		/// Current mouse drag mode; HandleMouseMove, HandleMouseUp and HandleMouseDown dispatch on
		/// it, and OnScrollTimerTick uses it to pick the auto-scroll behaviour.
		/// </summary>
		internal global::DragMode DragState;
		/// <summary>
		/// Source and target display indexes of a column drag; endMoveColumn moves the column only
		/// when they differ.
		/// </summary>
		internal int MoveFromColumn;
		internal int MoveToColumn;
		/// <summary>
		/// Auto-scroll timer used while dragging outside the pane; each tick stops it and the tick
		/// handler restarts it when another step is needed.
		/// </summary>
		internal System.Timers.Timer ScrollTimer;
		/// <summary>
		/// When true at the end of an all-rows resize, EndRowResize resets every row's individual
		/// height to -1.
		/// </summary>
		internal bool RowSizeChanged;
		private bool allowHorizontalSplit;
		private bool allowVerticalSplit;
		/// <summary>
		/// When true, ClientRect changes resize sizable columns in proportion to the new width.
		/// </summary>
		internal bool IsSized;
		internal SizeModeEnum SizeMode;
		internal bool StretchLastColumn;
		internal global::ColumnSelectionHandler ColumnSorter;
		internal global::RowSelectionHandler Selector;
		/// <summary>
		/// Snapshot of Host.IsSelectionStored taken by SaveSelectionState and put back by
		/// RestoreSelectionState if SelChange is cancelled.
		/// </summary>
		internal bool SavedCheckState;
		/// <summary>
		/// Floating image of the dragged header that follows the mouse during a column move.
		/// </summary>
		internal global::ScreenImageOverlay DragImage;
		/// <summary>
		/// Overlay arrow showing where a dragged column would land; while it exists DrawHeaderCell
		/// draws no hover state.
		/// </summary>
		internal global::PlainScreenImageOverlay InsertMarker;
		internal Region CachedRegion;
		/// <summary>
		/// Cached index of the top visible row, -1 when it must be recomputed by GetTopRow.
		/// </summary>
		internal int TopRowCache;
		/// <summary>
		/// Vertical scroll position in pixels: the content Y that appears at DataArea.Top.
		/// </summary>
		internal int TopRowOffset;
		/// <summary>
		/// Sum of the heights of all visible rows as computed by LayoutRows; it sets the vertical
		/// scroll range.
		/// </summary>
		internal int TotalRowHeight;
		internal int CurrentColumn;
		/// <summary>
		/// Horizontal scroll position in pixels applied to non-frozen columns.
		/// </summary>
		internal int ScrollLeft;
		/// <summary>
		/// Sum of column widths plus dividers laid out by LayoutColumns; it sets the horizontal
		/// scroll range.
		/// </summary>
		internal int TotalColumnWidth;
		/// <summary>
		/// Helper that tracks which header, footer or cell button the mouse is over in popup flat
		/// mode.
		/// </summary>
		private global::SplitDragTracker splitTracker;
		internal C1.Win.CybeLor.Util.VBar VerticalScrollBar;
		internal C1.Win.CybeLor.Util.HBar HorizontalScrollBar;
		/// <summary>
		/// Declared here but not read or written by any member of this class.
		/// </summary>
		internal bool PendingRedraw;
		internal bool HasFocusHandler;
		internal bool ReadOnlyCell;
		internal bool EditingDisabled;
		internal bool Rebuilding;
		internal bool Scrolling;
		/// <summary>
		/// State of the current cell's button while the mouse holds it down; mouse moves are
		/// ignored until HandleMouseUp sets it back to Normal.
		/// </summary>
		internal ButtonState PressedState;
		/// <summary>
		/// Which header or footer button is pressed, kept together with PressedColumn and cleared
		/// by ClearHeaderPress.
		/// </summary>
		internal global::PressedButtonKind PressedButton;
		internal bool ForceFocus;
		internal bool ContentChanged;
		/// <summary>
		/// True while the view is built without a host; the ClientRect setter skips proportional
		/// resizing until RebindHost clears it.
		/// </summary>
		private bool m_serializing;
		/// <summary>
		/// Total width of the frozen columns, including dividers, as computed by
		/// ComputeFixedColumnsWidth; hit tests and scroll targets start scrollable columns to its
		/// right.
		/// </summary>
		internal int VisibleColumnsWidth;
		/// <summary>
		/// Index from which scrollable columns are laid out after the frozen ones when frozen
		/// columns exist; -1 tells GetFirstScrollableColumn to recompute it.
		/// </summary>
		internal int FrozenColumnCount;
		/// <summary>
		/// Pixel start of the first partly scrolled column, used when stepping frozen-column
		/// layouts one column at a time.
		/// </summary>
		internal int ScrollLeftStart;
		internal bool ColumnResizePending;
		internal bool ColumnHeaderClicked;
		internal bool ColumnMoved;
		internal bool Dirty;
		internal int LastRowCount;
		/// <summary>
		/// totalSizableWidth and sizedDataWidth are the snapshot that UpdateSizeRatios takes and
		/// ResizeColumnsProportionally later scales from.
		/// </summary>
		private int totalSizableWidth;
		private int sizedDataWidth;
		internal bool Recalculating;
		/// <summary>
		/// Per-row layout state (Y, Height, Order, Visible) indexed by row number; ResetRows
		/// rebuilds it from the host row count.
		/// </summary>
		internal global::SplitStateCollection Rows = new global::SplitStateCollection();
		internal string Caption2 = string.Empty;
		internal string Note = string.Empty;
		internal bool ShowColumnHeaders = true;
		internal string TitleText = string.Empty;
		/// <summary>
		/// Focus marker mode; it also decides in BuildCellStyle and setCurrentCell whether the
		/// whole current row or only the current cell is restyled and repainted.
		/// </summary>
		internal global::FocusRectMode FocusRect = global::FocusRectMode.Highlight2;
		private System.Windows.Forms.BorderStyle borderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		/// <summary>
		/// Record selector width, defaulting to the system vertical scroll bar width;
		/// RecordSelectorWidth2 reports 0 instead whenever selectors are hidden.
		/// </summary>
		internal int RecordSelectorWidth = SystemInformation.VerticalScrollBarWidth;
		/// <summary>
		/// The width captured at construction; RebindHost compares against it to tell an untouched
		/// selector width from a customised one.
		/// </summary>
		internal int DefaultRecordWidth = SystemInformation.VerticalScrollBarWidth;
		/// <summary>
		/// Column or row whose edge is being dragged; -1 when none, and UpdateCursorForHeader
		/// resets both on each plain move that finds no edge.
		/// </summary>
		internal int ResizingColumn = -1;
		internal int ResizingRow = -1;
		internal Point LastMousePoint = Point.Empty;
		internal Point MouseDownPoint = Point.Empty;
		/// <summary>
		/// Cursor clip rectangle saved before a resize confines the cursor, restored by
		/// ReleaseCursorClip.
		/// </summary>
		private Rectangle savedCursorClip = Rectangle.Empty;
		/// <summary>
		/// Small rectangle around the mouse-down point; the mouse must leave it before a pending
		/// column move or selection drag starts.
		/// </summary>
		internal Rectangle DragBounds = Rectangle.Empty;
		internal RowSizingEnum RowSizing = RowSizingEnum.AllRows;
		internal bool AllowColumnMove = true;
		/// <summary>
		/// Interpreted by GetPreferredWidth according to SizeMode: a column count for
		/// NumberOfColumns, a pixel width for Exact.
		/// </summary>
		internal int SizeValue = 1;
		internal bool AllowHeaderClick = true;
		internal bool AllowRowFocus = true;
		internal bool AllowColumnResize = true;
		internal bool AllowRowResize = true;
		/// <summary>
		/// SavedSelected and SavedColumns hold the selection snapshot between SaveSelectionState
		/// and RestoreSelectionState.
		/// </summary>
		internal ArrayList SavedSelected = new ArrayList();
		internal ArrayList SavedColumns = new ArrayList();
		/// <summary>
		/// Current row index, -1 when there is no current row.
		/// </summary>
		internal int CurrentRow = -1;
		/// <summary>
		/// Row under the mouse for hot tracking, -1 when none.
		/// </summary>
		internal int HighlightRow = -1;
		/// <summary>
		/// BottomRowCache, FirstColumnCache and LastColumnCache follow the same rule as
		/// TopRowCache: -1 means recompute.
		/// </summary>
		internal int BottomRowCache = -1;
		internal int FirstColumnCache = -1;
		internal int LastColumnCache = -1;
		/// <summary>
		/// Views sharing a RowGroupIndex scroll vertically together through SyncScroll;
		/// ColumnGroupIndex links horizontal scrolling the same way.
		/// </summary>
		internal int RowGroupIndex = 1;
		internal int ColumnGroupIndex = 1;
		internal Point ClickPoint = Point.Empty;
		internal bool ShowRowDividers = true;
		internal Size ImageSize = Size.Empty;
		internal int PressedColumn = -1;
		/// <summary>
		/// Only its Count is used: the first Count display columns are frozen and never scroll
		/// horizontally.
		/// </summary>
		internal ArrayList FixedColumns = new ArrayList();
		internal int LastHotRow = -1;
		/// <summary>
		/// Records whether the last frozen-layout SmallIncrement stepped a column (true) or aligned
		/// the last column to the edge (false); it picks the value reported back to the scroll bar.
		/// </summary>
		internal bool ScrollAtEdge = true;
		/// <summary>
		/// Hot-tracking indices for record selector, cell, header and footer; -1 means nothing is
		/// hot.
		/// </summary>
		private int hotRecordSelector = -1;
		private int hotRow = -1;
		private int hotColumn = -1;
		private int hotHeader = -1;
		private int hotFooter = -1;
		/// <summary>
		/// Cell hit at mouse-down, stored with X as the column and Y as the row; HandleClick
		/// ignores a click whose release lands on a different cell.
		/// </summary>
		internal Point ClickedCell = Point.Empty;
		#endregion

		#region methods ctors
		/// <summary>
		/// Builds a host-less view for serialization: plain styles and hidden scroll bars that are
		/// not added to any control until RebindHost attaches a frame.
		/// </summary>
		internal View()
		{
			this.splitTracker = new global::SplitDragTracker(this);
			this.CellStyle = new Style(this);
			this.BaseStyle = new Style(this);
			this.FooterStyle2 = new Style(this);
			this.DisabledCellStyle = new Style(this);
			this.CurrentCellStyle = new Style(this);
			this.SelectedRowStyle = new Style(this);
			this.EvenRowStyle2 = new Style(this);
			this.OddRowStyle2 = new Style(this);
			this.HeaderStyle = new Style(this);
			this.RecordSelectorStyle2 = new Style(this);
			this.SpecialStyle = new Style(this);
			// Host is still null here, so CreateScrollBars creates the bars but does not parent
			// them.
			this.CreateScrollBars();
			this.DisplayColumns2 = new C1DisplayColumnCollection(this);
			// Suppresses proportional column resizing in the ClientRect setter while serialized
			// values are being applied.
			m_serializing = true;
		}

		/// <summary>
		/// Builds a view for a live frame; InitStyles must run before the height lines because they
		/// read fonts from HeaderStyle and FooterStyle2.
		/// </summary>
		internal View(Frame f)
		{
			this.Host = f;
			this.splitTracker = new global::SplitDragTracker(this);
			this.InitStyles();
			// Creates scroll bars, timer, selection handlers and row states, all of which need
			// Host.
			this.InitializeTimer();
			this.HeaderHeight = HeaderStyle.Font.Height + 4;
			this.FooterHeight = FooterStyle2.Font.Height + 4;
			this.TitleHeight = HeaderStyle.Font.Height + 4;
			this.DisplayColumns2 = new C1DisplayColumnCollection(this);
		}

		/// <summary>
		/// Creates a new pane from an existing one: styles are copied, event handlers are wired to
		/// the copies, layout flags and current position are copied, and rows, scroll bars, timer
		/// and selection handlers are created fresh.
		/// </summary>
		internal View(View source)
		{
			this.Host = source.Host;
			this.InitImageSize();
			this.splitTracker = new global::SplitDragTracker(this);
			// Each style gets its own copy so later changes to this pane do not affect the source
			// pane.
			this.CellStyle = new Style(source.CellStyle);
			this.BaseStyle = new Style(source.BaseStyle);
			this.FooterStyle2 = new Style(source.FooterStyle2);
			this.CurrentCellStyle = new Style(source.CurrentCellStyle);
			this.DisabledCellStyle = new Style(source.DisabledCellStyle);
			this.SelectedRowStyle = new Style(source.SelectedRowStyle);
			this.EvenRowStyle2 = new Style(source.EvenRowStyle2);
			this.OddRowStyle2 = new Style(source.OddRowStyle2);
			this.HeaderStyle = new Style(source.HeaderStyle);
			this.RecordSelectorStyle2 = new Style(source.RecordSelectorStyle2);
			this.SpecialStyle = new Style(source.SpecialStyle);
			// BaseStyle and RecordSelectorStyle2 are reset after being copied, so the copy starts
			// from their defaults.
			this.BaseStyle.Reset();
			this.RecordSelectorStyle2.Reset();

			// Handlers are attached to this view's own style copies; Dispose detaches the same
			// five.
			BaseStyle.Modified += new global::StyleChangedHandler(this.OnBaseStyleChanged);
			FooterStyle2.Modified += new global::StyleChangedHandler(this.OnFooterStyleChanged);
			HeaderStyle.Modified += new global::StyleChangedHandler(this.OnHeaderStyleChanged);
			CellStyle.Modified += new global::StyleChangedHandler(this.OnCellStyleChanged);
			RecordSelectorStyle2.Modified += new global::StyleChangedHandler(this.OnRecordSelectorStyleChanged);

			this.DataArea = source.DataArea;
			this.ShowColumnHeaders = source.ShowColumnHeaders;
			this.ShowColumnFooters = source.ShowColumnFooters;
			this.HeaderHeight = source.HeaderHeight;
			this.FooterHeight = source.FooterHeight;
			this.FirstColumnCache = -1;
			this.RecordSelectorWidth = source.RecordSelectorWidth;
			this.ShowRecordSelector = source.ShowRecordSelector;
			this.RowSizing = source.RowSizing;
			this.AllowColumnResize = source.AllowColumnResize;
			this.AllowHeaderClick = source.AllowHeaderClick;
			this.AllowRowFocus = source.AllowRowFocus;
			this.allowHorizontalSplit = source.allowHorizontalSplit;
			this.allowVerticalSplit = source.allowVerticalSplit;
			this.StretchLastColumn = source.StretchLastColumn;
			this.RowStyleFetching = source.RowStyleFetching;
			this.CurrentRow = source.CurrentRow;
			this.TopRowCache = source.TopRowCache;
			this.CurrentColumn = source.CurrentColumn;

			// "Anchored" properties
			this.borderStyle = source.BorderStyle;
			this.borderSide = source.borderSide;
			this.borderStyle = source.borderStyle;
			this.ClientBounds = source.ClientBounds;
			this.AlternatingRows = source.AlternatingRows;
			this.AllowColumnMove = source.AllowColumnMove;
			this.TitleText = source.TitleText;
			this.TitleHeight = source.TitleHeight;
			// The display columns are rebuilt against this view from the source's collection.
			this.DisplayColumns2 = new C1DisplayColumnCollection(this, source.DisplayColumns2);

			// Runs after CurrentRow and TopRowCache were copied; ResetRows sets CurrentRow,
			// TopRowOffset and both row caches back to their reset values.
			ResetRows(Host.GetRowCount());
			this.CreateScrollBars();
			// Bar size and visibility style are carried over from the source pane's bars.
			VerticalScrollBar.Width = source.VerticalScrollBar.Width;
			VerticalScrollBar.Style = source.VerticalScrollBar.Style;
			HorizontalScrollBar.Height = source.HorizontalScrollBar.Height;
			HorizontalScrollBar.Style = source.HorizontalScrollBar.Style;

			// Assigns the same list instance, so both panes see later changes to the frozen column
			// list.
			FixedColumns = source.FixedColumns;
			// This timer ticks every 100 ms, while InitializeTimer uses 50 ms.
			ScrollTimer = new System.Timers.Timer(100d);
			ScrollTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnScrollTimerElapsed);
			ColumnSorter = new global::ColumnSelectionHandler(this, this.Host.SelectedColumns);
			Selector = new global::RowSelectionHandler(this, this.Host.SelectedRows);
			this.RowGroupIndex = source.RowGroupIndex;
			this.ColumnGroupIndex = source.ColumnGroupIndex;

			this.Caption2 = (string)source.Caption2.Clone();
		}
		#endregion

		#region methods dtor

		/// <summary>
		/// Releases everything through Dispose(true); the class has no finalizer that calls
		/// Dispose(false).
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Removes the scroll bars from the host, detaches every event handler this view attached,
		/// disposes the timer and the display columns, and removes this view's named styles from
		/// the host's style table; needs Host to be set when disposing is true.
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// The bars leave the host's controls before being disposed, so the host no
					// longer lays them out or paints them.
					Host.Controls.Remove(VerticalScrollBar.ScrollBar);
					Host.Controls.Remove(HorizontalScrollBar.ScrollBar);

					VerticalScrollBar.ScrollBar.LocationChanged -= new EventHandler(this.OnVerticalBarMoved);
					HorizontalScrollBar.ScrollBar.LocationChanged -= new EventHandler(this.OnHorizontalBarMoved);

					VerticalScrollBar.Dispose(true);
					HorizontalScrollBar.Dispose(true);

					ScrollTimer.Stop();
					ScrollTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.OnScrollTimerElapsed);
					ScrollTimer.Dispose();
					// A tick already queued on the thread pool sees the null timer and returns at
					// the start of OnScrollTimerElapsed.
					ScrollTimer = null;

					BaseStyle.Modified -= new global::StyleChangedHandler(this.OnBaseStyleChanged);
					FooterStyle2.Modified -= new global::StyleChangedHandler(this.OnFooterStyleChanged);
					HeaderStyle.Modified -= new global::StyleChangedHandler(this.OnHeaderStyleChanged);
					CellStyle.Modified -= new global::StyleChangedHandler(this.OnCellStyleChanged);
					RecordSelectorStyle2.Modified -= new global::StyleChangedHandler(this.OnRecordSelectorStyleChanged);

					foreach (C1DisplayColumn c in this.DisplayColumns2) c.Dispose();

					// The view's styles are registered by name in the host table, so each one is
					// removed to avoid leaving entries behind for a pane that no longer exists.
					Host.StyleTable.Remove(this.CellStyle.Name);
					Host.StyleTable.Remove(this.HeaderStyle.Name);
					Host.StyleTable.Remove(this.RecordSelectorStyle2.Name);
					Host.StyleTable.Remove(this.FooterStyle2.Name);
					Host.StyleTable.Remove(this.BaseStyle.Name);
					Host.StyleTable.Remove(this.DisabledCellStyle.Name);
					Host.StyleTable.Remove(this.CurrentCellStyle.Name);
					Host.StyleTable.Remove(this.SelectedRowStyle.Name);
					Host.StyleTable.Remove(this.EvenRowStyle2.Name);
					Host.StyleTable.Remove(this.OddRowStyle2.Name);
					Host.StyleTable.Remove(this.SpecialStyle.Name);
				}
				disposed = true;
			}
		}

		#endregion

		#region methods public

		/// <summary>
		/// Creates and parents the scroll bars, starts a 50 ms auto-scroll timer, loads the
		/// reference image size, builds row and column selection handlers over the host's selection
		/// lists and rebuilds row states; it needs Host set first.
		/// </summary>
		internal void InitializeTimer()
		{
			this.CreateScrollBars();
			this.ScrollTimer = new System.Timers.Timer(50d);
			this.ScrollTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnScrollTimerElapsed);
			this.InitImageSize();
			this.ColumnSorter = new global::ColumnSelectionHandler(this, this.Host.SelectedColumns);
			this.Selector = new global::RowSelectionHandler(this, this.Host.SelectedRows);
			// Uses RowCount from the host, so row states match the current data source.
			this.ResetRows(this.RowCount);
		}

		/// <summary>
		/// Attaches a view created by the parameterless constructor to a live frame: styles and
		/// columns are rebound, host-dependent parts are created, flags are taken from the frame
		/// and zero heights are filled from fonts.
		/// </summary>
		internal virtual void RebindHost(Frame fr)
		{
			this.Host = fr;

			CellStyle.AttachToFrame(fr);
			BaseStyle.AttachToFrame(fr);
			FooterStyle2.AttachToFrame(fr);
			DisabledCellStyle.AttachToFrame(fr);
			CurrentCellStyle.AttachToFrame(fr);
			SelectedRowStyle.AttachToFrame(fr);
			EvenRowStyle2.AttachToFrame(fr);
			OddRowStyle2.AttachToFrame(fr);
			HeaderStyle.AttachToFrame(fr);
			RecordSelectorStyle2.AttachToFrame(fr);
			SpecialStyle.AttachToFrame(fr);

			// Display columns keep a reference to their view, so each one is rebound to this view.
			foreach (C1DisplayColumn c in this.DisplayColumns2) c.Rebind(this);

			this.InitializeTimer();

			ShowColumnHeaders = fr._columnHeaders;
			ShowColumnFooters = fr._columnFooters;
			// Record selectors show only in check box selection mode; they carry the check boxes
			// that DrawRecordSelector paints.
			ShowRecordSelector = fr.SelectionMode == SelectionModeEnum.CheckBox;

			// A zero height means none was serialized, so the font height plus 4 pixels is used,
			// as in the Frame constructor.
			if ( this.HeaderHeight == 0 ) this.HeaderHeight = HeaderStyle.Font.Height + 4;
			if ( this.FooterHeight == 0 ) this.FooterHeight = FooterStyle2.Font.Height + 4;
			if ( this.TitleHeight == 0 ) this.TitleHeight = HeaderStyle.Font.Height + 4;
			// From here on, resizes through ClientRect may rescale sizable columns.
			m_serializing = false;

			this.BaseStyle.Modified += new global::StyleChangedHandler(this.OnBaseStyleChanged);
			this.FooterStyle2.Modified += new global::StyleChangedHandler(this.OnFooterStyleChanged);
			this.HeaderStyle.Modified += new global::StyleChangedHandler(this.OnHeaderStyleChanged);
			this.CellStyle.Modified += new global::StyleChangedHandler(this.OnCellStyleChanged);
			this.RecordSelectorStyle2.Modified += new global::StyleChangedHandler(this.OnRecordSelectorStyleChanged);

			// A width still equal to the construction-time default is refreshed to the current
			// system scroll bar width; a customised width is kept.
			if ( this.RecordSelectorWidth == this.DefaultRecordWidth )
				this.RecordSelectorWidth = SystemInformation.VerticalScrollBarWidth;
		}

		public override string ToString()
		{
			return "";
		}

		public int FixedCols()
		{
			return this.FixedColumns.Count;
		}

		#endregion

		#region methods private

		/// <summary>
		/// Creates each view style as a child of the matching host style, so unset attributes
		/// inherit from the frame; HeaderStyle is a child of BaseStyle, so header changes layer on
		/// the base heading style.
		/// </summary>
		private void InitStyles()
		{
			this.CellStyle = Style.CreateChild(null, Host.NormalStyle);
			this.BaseStyle = Style.CreateChild(null, Host.HeadingStyle);
			this.FooterStyle2 = Style.CreateChild(null, Host.FooterStyle);
			this.DisabledCellStyle = Style.CreateChild(null, Host.InactiveStyle);
			this.CurrentCellStyle = Style.CreateChild(null, Host.HighlightRowStyle);
			this.SelectedRowStyle = Style.CreateChild(null, Host.SelectedStyle);
			this.EvenRowStyle2 = Style.CreateChild(null, Host.EvenRowStyle);
			this.OddRowStyle2 = Style.CreateChild(null, Host.OddRowStyle);
			this.HeaderStyle = Style.CreateChild(null, this.BaseStyle);
			this.RecordSelectorStyle2 = Style.CreateChild(null, Host.RecordSelectorStyle);
			this.SpecialStyle = Style.CreateChild(null, Host.GroupStyle);

			// Column headers default to near alignment.
			this.HeaderStyle.HorizontalAlignment = AlignHorzEnum.Near;

			// Font changes on BaseStyle and FooterStyle2 recompute band heights; other style
			// changes repaint or re-lay out the pane.
			BaseStyle.Modified += new global::StyleChangedHandler(this.OnBaseStyleChanged);
			FooterStyle2.Modified += new global::StyleChangedHandler(this.OnFooterStyleChanged);
			HeaderStyle.Modified += new global::StyleChangedHandler(this.OnHeaderStyleChanged);
			CellStyle.Modified += new global::StyleChangedHandler(this.OnCellStyleChanged);
			RecordSelectorStyle2.Modified += new global::StyleChangedHandler(this.OnRecordSelectorStyleChanged);
		}

		/// <summary>
		/// Creates each scroll bar only if it does not exist yet, hidden, with a handler that
		/// re-lays out bars when a bar is moved past the host edge; the bars are then added to the
		/// host's controls whenever Host is set.
		/// </summary>
		private void CreateScrollBars()
		{
			if ( this.VerticalScrollBar == null )
			{
				this.VerticalScrollBar = new C1.Win.CybeLor.Util.VBar(this);
				this.VerticalScrollBar.SetVisible(false);
				this.VerticalScrollBar.ScrollBar.LocationChanged += new EventHandler(this.OnVerticalBarMoved);
			}
			if ( this.HorizontalScrollBar == null )
			{
				this.HorizontalScrollBar = new C1.Win.CybeLor.Util.HBar(this);
				this.HorizontalScrollBar.SetVisible(false);
				this.HorizontalScrollBar.ScrollBar.LocationChanged += new EventHandler(this.OnHorizontalBarMoved);
			}

			if ( this.Host != null )
			{
				this.Host.Controls.Add(this.VerticalScrollBar.ScrollBar);
				this.Host.Controls.Add(this.HorizontalScrollBar.ScrollBar);
			}
		}

		/// <summary>
		/// Records the size of the host's close image in ImageSize.
		/// </summary>
		private void InitImageSize()
		{
			Bitmap image = (Bitmap)Host.ImageTable[global::ImageKeys.Close];
			ImageSize = image.Size;
		}

		/// <summary>
		/// Horizontal origin of the first column in content coordinates; 0 here, and subclasses may
		/// shift it.
		/// </summary>
		protected virtual int getLeftStartPos() { return 0; }

		/// <summary>
		/// Lays out only the frozen columns from getLeftStartPos and returns their total width,
		/// also stored in VisibleColumnsWidth; for example, visible widths 80 and 60 with 1-pixel
		/// dividers give offsets 0 and 81 and a total of 142.
		/// </summary>
		internal int ComputeFixedColumnsWidth()
		{
			VisibleColumnsWidth = 0;

			int cols = FixedColumns.Count;
			// Without frozen columns the frozen width is 0 and FrozenColumnCount is left
			// unchanged.
			if ( cols <= 0 ) return 0;

			int c = getLeftStartPos();

			for (int i = 0; i < cols; i ++)
			{
				C1DisplayColumn c1d = DisplayColumns2[i];
				// Hidden frozen columns take no space and keep their previous OffsetX.
				if (c1d != null && c1d.Visible)
				{
					c1d.OffsetX = c;
					c += c1d.Width + c1d.ColumnDivider.Thickness;
					VisibleColumnsWidth += c1d.Width + c1d.ColumnDivider.Thickness;
				}
			}

			// The first scrollable column index is set to the frozen count, so LayoutColumns lays
			// out every column after the frozen ones.
			FrozenColumnCount = cols;
			return VisibleColumnsWidth;
		}

		/// <summary>
		/// Sums width plus divider over every visible column, ignoring scroll position and frozen
		/// state.
		/// </summary>
		internal int GetVisibleColumnsWidth()
		{
			int ful = 0;
			for (int i = 0; i < ColumnCount; i++)
			{
				C1DisplayColumn c1d = DisplayColumns2[i];
				if (c1d != null && c1d.Visible)
					ful += c1d.Width + c1d.ColumnDivider.Thickness;
			}
			return ful;
		}

		/// <summary>
		/// Assigns each visible column a content OffsetX from getLeftStartPos and totals widths
		/// into TotalColumnWidth; with frozen columns, columns between the frozen range and
		/// FrozenColumnCount are skipped and keep their old offsets.
		/// </summary>
		internal virtual void LayoutColumns()
		{
			int c = getLeftStartPos();
			TotalColumnWidth = 0;
			for (int i = 0; i < ColumnCount; i ++)
			{
				int cols = FixedColumns.Count;

				C1DisplayColumn c1d = DisplayColumns2[i];
				if (c1d != null && c1d.Visible)
				{
					// Without frozen columns every visible column is placed one after another; for
					// example widths 100 and 50 with 1-pixel dividers give offsets 0 and 101 and a
					// total of 152.
					if ( cols == 0 )
					{
						c1d.OffsetX = c;
						c += c1d.Width + c1d.ColumnDivider.Thickness;
						TotalColumnWidth += c1d.Width + c1d.ColumnDivider.Thickness;
					}
					// frozen columns and the columns after the frozen range
					else if ( i < cols || i >= FrozenColumnCount )
					{
						c1d.OffsetX = c;
						c += c1d.Width + c1d.ColumnDivider.Thickness;
						TotalColumnWidth += c1d.Width + c1d.ColumnDivider.Thickness;
					}
				}
			}
		}

		// accumulates the offset and height of every visible row
		internal void LayoutRows()
		{
			// calc is the running content Y given to each visible row; hidden rows get no Y and
			// add no height.
			int calc = 0;
			TotalRowHeight = 0;

			if (Rows.Count == 0) return;

			// Only rows that exist both in the host and in Rows are laid out.
			int rows = Math.Min(this.RowCount, Rows.Count);
			int cols = this.DisplayColumns2.Count;

			for (int i = 0; i < rows; i ++)
			{
				global::SplitItemState d = Rows[i];

				if (d != null && d.Visible)
				{
					d.Y = calc;

					// Decides per row whether the height comes from GetRowHeight directly or from
					// measuring a cell font first.
					CybeLorBase tdc = Host as CybeLorBase;
					int hml;

					// Rows take their height from GetRowHeight in these cases: the host is not a
					// CybeLorBase, fc is above 0, the list uses check boxes with all-rows sizing,
					// or the row has an explicit height. Otherwise the height is measured from a
					// font.
					if (tdc == null || tdc.ItemHeightValue > 0 || (tdc.SelectionMode == SelectionModeEnum.CheckBox && tdc.AllowRowSizing == RowSizingEnum.AllRows || Rows[i].Height > 0))
					{
						hml = this.GetRowHeight(i);
						calc += hml;
						TotalRowHeight += hml;
					}
					else
					{
						hml = 0;
						for (int j = 0; j < cols; j++)
						{
							if (DisplayColumns2[j].Visible)
							{
								// measure the row by the font of the first visible cell
								Font f = this.BuildCellStyle(i, j, this.GetCellText(i, DisplayColumns2[j]), false, false, false).Font;
								// The cache is keyed by font name and then by point size in
								// hundredths, so an 8.25-point font uses key 825.
								int lp = (int)(f.Size * 100f);
								string su = f.Name;
								Dictionary<int, int> htcheck;
								// Font.Height is measured once per font name and size and reused
								// from the shared static cache.
								bool containsfont = Frame.FontHeightCache.TryGetValue(su, out htcheck);
								int heightfound = 0;
								if (!containsfont)
								{
									// Measured font height plus 2 pixels becomes the row's content
									// height.
									heightfound = f.Height + 2;
									htcheck = new Dictionary<int, int>(){{lp, heightfound}};
									Frame.FontHeightCache.Add(su, htcheck);
								}
								else if (!htcheck.TryGetValue(lp, out heightfound))
								{
									heightfound = f.Height + 2;
									Frame.FontHeightCache[su].Add(lp, heightfound);
								}
								// The measured height goes into Order. GetRowHeight later adds the
								// grid line thickness to it, and the total here uses that height.
								Rows[i].Order = hml = heightfound;
								// Only the first visible column's font is measured, so a larger
								// font in a later column does not change the row height.
								break;
							}
						}
						// Takes the stored Order through GetRowHeight so the grid line thickness
						// and any explicit row height still apply; for example, Order 17 with a
						// 1-pixel line gives 18.
						hml = this.GetRowHeight(i);
						calc += hml;
						TotalRowHeight += hml;
					}
				}
			}
		}

		/// <summary>
		/// Snapshots the widths that ResizeColumnsProportionally scales from: the current data
		/// width, the total width of visible sizable columns and each such column's share of that
		/// total.
		/// </summary>
		internal void UpdateSizeRatios()
		{
			totalSizableWidth = 0;
			sizedDataWidth = DataArea.Width;
			for (int i = 0; i < ColumnCount; i++)
			{
				C1DisplayColumn c1d = DisplayColumns2[i];
				if (c1d != null && c1d.Visible && c1d.AllowSizing)
					totalSizableWidth += c1d.Width;
			}
			// Example: sizable widths 100 and 300 give a total of 400 and shares 0.25 and 0.75;
			// with no sizable columns the total stays 0 and no share is set.
			for (int i = 0; i < ColumnCount; i++)
			{
				C1DisplayColumn c1d = DisplayColumns2[i];
				if (c1d != null && c1d.Visible && c1d.AllowSizing)
					c1d.ScaleFactor = (float)c1d.Width / (float)totalSizableWidth;
			}
		}

		/// <summary>
		/// Works only when the pane is sized and the host is initialized. The new width is the new client
		/// width less the record selector, divided by the data width saved in UpdateSizeRatios,
		/// times the sizable total, times the column's share. For example, saved width 400, new
		/// width 600, total 400 and share 0.25 give 150. A result below MinWidth leaves that column
		/// unchanged.
		/// </summary>
		internal void ResizeColumnsProportionally(Rectangle oldRect, Rectangle newRect)
		{
			if (!IsSized) return;
			if (!Host.IsInitialized) return;

			// The new data width excludes the record selector column when selectors are shown.
			int width = newRect.Width - RecordSelectorWidth2;
			for (int i = 0; i < ColumnCount; i++)
			{
				C1DisplayColumn c1d = DisplayColumns2[i];
				if (c1d != null && c1d.Visible && c1d.AllowSizing)
				{
					// Equivalent to the column's width when the snapshot was taken, multiplied by
					// the ratio of new width to the snapshot data width.
					int newWidth = (int)((float)width / (float)sizedDataWidth * totalSizableWidth * c1d.ScaleFactor);
					if (newWidth >= c1d.MinWidth)
						c1d.SetWidth(newWidth);
				}
			}
			this.InvalidateHost();
		}

		/// <summary>
		/// Paints the title band across the top of the pane using HeaderStyle; nothing is drawn
		/// when the title is empty or the band is outside the paint clip.
		/// </summary>
		private void DrawTitle(PaintEventArgs e)
		{
			if (TitleText.Length != 0)
			{
				Rectangle r = ClientRect;
				r.Height = TitleHeight;
				if (e.ClipRectangle.IntersectsWith(r))
					HeaderStyle.DrawCellDefault(e.Graphics, r, TitleText);
			}
		}

		#endregion

		#region record selectors

		/// <summary>
		/// Returns the record selector cell for a row: row 0 or more uses that row's band in the
		/// data area, -1 the header band, and any other negative value (this class uses -2) the
		/// footer band.
		/// </summary>
		protected internal virtual Rectangle getRecordSelectorRect(int row)
		{
			Rectangle re = HeaderArea;
			if (row >= 0)
			{
				re = DataArea;
				re.Height = this.GetRowHeight(row);
				re.Y = this.GetRowTop(row);
			}
			else if (row == -1)
				re.Height = this.HeaderHeight;
			else
			{
				re.Height = this.FooterHeight;
				re.Y = FooterArea.Top;
			}

			// The selector column is on the left edge, or on the right edge when the host is
			// right-to-left.
			re.X = ClientBounds.X;
			if (Host.RightToLeft == RightToLeft.Yes)
			{
				re.X = ClientBounds.Right - RecordSelectorWidth2;
			}

			// Zero width when selectors are hidden, so callers get an empty rectangle for a hidden
			// selector column.
			re.Width = RecordSelectorWidth2;
			return re;
		}

		/// <summary>
		/// Restricts painting to the selector column alongside the data area, mirrored for
		/// right-to-left.
		/// </summary>
		internal void ClipRecordSelector(PaintEventArgs e)
		{
			Rectangle r = DataArea;
			r.X = ClientBounds.X;
			r.Width = RecordSelectorWidth2;
			if (Host.RightToLeft == RightToLeft.Yes)
			{
				r.X = ClientBounds.Right - RecordSelectorWidth2;
			}
			e.Graphics.SetClip(r);
		}

		/// <summary>
		/// The three indicator lookups prefer an image loaded into LoadedImageKeys and fall back to
		/// the built-in ImageTable entry.
		/// </summary>
		private Image GetIndicatorImage1()
		{
			Image img = (Image)Host.LoadedImageKeys[global::ImageKeys.RowNew];
			if (img == null)
			{
				img = (Image)Host.ImageTable[global::ImageKeys.RowNew];
			}
			return img;
		}

		private Image GetIndicatorImage2()
		{
			Image img = (Image)Host.LoadedImageKeys[global::ImageKeys.RowModified];
			if (img == null)
			{
				img = (Image)Host.ImageTable[global::ImageKeys.RowModified];
			}
			return img;
		}

		private Image GetIndicatorImage3()
		{
			Image img = (Image)Host.LoadedImageKeys[global::ImageKeys.RowSelected];
			if (img == null)
			{
				img = (Image)Host.ImageTable[global::ImageKeys.RowSelected];
			}
			return img;
		}

		/// <summary>
		/// Fills the selector column below the last row with repeated indicator images, one per
		/// default RowHeight, down to the bottom of the data area.
		/// </summary>
		internal void DrawBlankRecordArea(PaintEventArgs e)
		{
			Rectangle r;

			if ( Rows.Count > 0 )
			{
				int bottom = this.GetBottomRow();
				// Starts right under the bottom visible row's selector; with no rows it starts at
				// the top of the data area.
				r = getRecordSelectorRect(bottom);
				r.Y = r.Bottom;
			}
			else
			{
				r = this.ClientRect;
				r.Y = this.DataArea.Top;
				r.Height = this.RowHeight;
				r.Width = this.RecordSelectorWidth2;
			}

			// Paints only when space is left below the last row.
			if (r.Bottom < this.DataArea.Bottom)
			{
				while (r.Top < this.DataArea.Bottom)
				{
					Image img = (Image)Host.LoadedImageKeys[global::ImageKeys.RowCurrent];
					RecordSelectorStyle2.DrawImage(e.Graphics, r, img);
					r.Offset(0, this.RowHeight);
				}
			}
		}

		/// <summary>
		/// Draws one record selector cell: a background fill, a 1-pixel inset button face that
		/// looks pressed while the left button is held over it, and a check box checked for
		/// selected rows or, for the header cell, by GetHeaderCheckState.
		/// </summary>
		internal void DrawRecordSelector(Graphics g, int rownum, Rectangle clip)
		{
			Rectangle rect = getRecordSelectorRect(rownum);

			if (clip.IntersectsWith(rect))
			{
				Brush dbg = new SolidBrush(RecordSelectorStyle2.BackColor);
				g.FillRectangle(dbg, rect);

				// The inset keeps the background fill visible as a 1-pixel frame around the button
				// face.
				rect.Inflate(-1, -1);
				dbg.Dispose();

				if ( rect.Width > 0 && rect.Height > 0 )
				{
					Style a = RecordSelectorStyle2.Duplicate();

					bool mousedown = false;
					// Pressed state is read live from the mouse position and buttons at paint
					// time, not from stored state.
					Point tmp = new Point( Control.MousePosition.X, Control.MousePosition.Y);
					Point pos = Host.PointToClient(tmp);

					if ( rect.Contains(pos) && Control.MouseButtons == MouseButtons.Left )
					{
						mousedown = true;
					}

					ButtonState buttonState;
					if (Host.Renderer != null)
					{
						int index = this.Host.Splits.IndexOf(this);
						GridRenderer.CellType ct = GridRenderer.CellType.RecordSelector;
						if ( mousedown )
							ct = GridRenderer.CellType.RecordSelectorSelected;

						C1.Win.CybeLor.DrawCellFlags df = Host.DrawOwnerCell(g, rect, rownum, index, -1, "", a, ct);
						// The owner renderer reports which parts it drew; the style then draws
						// only the border, content and background parts that are not in that mask.
						a.DrawCellWithFlags(g, rect, "", false, mousedown, (C1.Win.CybeLor.DrawCellFlags.Border | C1.Win.CybeLor.DrawCellFlags.Content | C1.Win.CybeLor.DrawCellFlags.Background) & ~df);
					}
					else
					{
						a.DrawCell(g, rect, "", false, mousedown);
					}

					buttonState = ButtonState.Normal;

					if (rownum == -1)
					{
						buttonState = GetHeaderCheckState();
					}
					else
					{
						buttonState = IsRowSelected(rownum) ? ButtonState.Checked : ButtonState.Normal;
					}

					ControlPaint.DrawCheckBox(g, rect, buttonState);
				}
			}
		}

		/// <summary>
		/// Draws selectors for rows from the top visible row to the bottom visible row, skipping
		/// rows marked hidden.
		/// </summary>
		internal virtual void DrawRecordSelectors(PaintEventArgs e)
		{
			if ( this.RowCount > 0 && this.VisibleColumnCount > 0)
			{
				for (int i = this.GetTopRow(); i <= this.GetBottomRow(); i++)
				{
					if ( Rows.Count <= 0 || Rows[i].Visible )
						DrawRecordSelector(e.Graphics, i, e.ClipRectangle);
				}
			}
		}

		/// <summary>
		/// Paints the selector corner over the header, the corner over the footer, the per-row
		/// selectors and, when the host asks, blank selectors below the last row.
		/// </summary>
		private void DrawRecordSelectorArea(PaintEventArgs e)
		{
			Rectangle r;
			int cols = this.VisibleColumnCount;

			if (ShowColumnHeaders && cols > 0)
			{
				r = getRecordSelectorRect(-1);

				if (e.ClipRectangle.IntersectsWith(r))
				{
					// With a header check box the corner becomes a check box that reflects whether
					// all rows, some rows or none are selected.
					if (Host.ShowHeaderCheckBox)
					{
						this.DrawRecordSelector(e.Graphics, -1, e.ClipRectangle);
					}
					else
					{
						Image img = (Image)Host.LoadedImageKeys[global::ImageKeys.RowCurrentModified];
						if (this.Host.Renderer != null)
						{
							int index = this.Host.Splits.IndexOf(this);
							Host.DrawOwnerCell(e.Graphics, r, -1, index, -1, "", RecordSelectorStyle2, GridRenderer.CellType.TopLeft);
							RecordSelectorStyle2.DrawImageWithFlags(e.Graphics, r, img, C1.Win.CybeLor.DrawCellFlags.Content);
						}
						else
						{
							RecordSelectorStyle2.DrawImage(e.Graphics, r, img);
						}
					}
				}
			}

			if (ShowColumnFooters && cols > 0)
			{
				r = this.getRecordSelectorRect(-2);
				if (e.ClipRectangle.IntersectsWith(r))
				{
					Image img = (Image)Host.LoadedImageKeys[global::ImageKeys.RowCurrentNew];

					if (this.Host.Renderer != null)
					{
						int index = this.Host.Splits.IndexOf(this);
						Host.DrawOwnerCell(e.Graphics, r, -2, index, -1, "", RecordSelectorStyle2, GridRenderer.CellType.BottomLeft);
						RecordSelectorStyle2.DrawImageWithFlags(e.Graphics, r, img, C1.Win.CybeLor.DrawCellFlags.Content);
					}
					else
					{
						/* Draw the "Header border" pen */
						Pen penShadow = new Pen(SystemColors.ControlDark);
						// Without a renderer the footer corner gets a dark line above and below,
						// and the image is drawn between them.
						e.Graphics.DrawLine(penShadow, r.Left, r.Top, r.Right, r.Top);

						r.Y ++;
						r.Height --;
						RecordSelectorStyle2.DrawImage(e.Graphics, r, img);

						e.Graphics.DrawLine(penShadow, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
						penShadow.Dispose();
					}
				}
			}

			// This leaves the clip set to the selector column; PaintView puts the saved clip back
			// afterwards.
			this.ClipRecordSelector(e);
			this.DrawRecordSelectors(e);
			if (Host._blank_rows_flag && cols > 0)
			{
				this.DrawBlankRecordArea(e);
			}
		}

		/// <summary>
		/// Returns the position of row in Host.SelectedRows by linear search, or -1 when it is not
		/// selected or nothing is selected.
		/// </summary>
		internal int FindSelectedIndex(int row)
		{
			int count = Host.SelectedRows.Count;
			if ( count == 0 ) return -1;

			int val = -1;
			for (int i = 0; i < count; i ++)
			{
				if (row == Host.SelectedRows[i])
				{
					val = i;
					break;
				}
			}
			return val;
		}

		internal bool IsRowSelected(int row)
		{
			return this.FindSelectedIndex(row) >= 0;
		}

		/// <summary>
		/// Header check box state: Normal when nothing is selected, Checked when the selected count
		/// equals the number of row states, otherwise Checked combined with Inactive for a mixed
		/// state.
		/// </summary>
		internal ButtonState GetHeaderCheckState()
		{
			if (Host.SelectedRows.Count == 0)
				return ButtonState.Normal;
			// Rows also holds the add-new entry that ResetRows appends when AllowAddNew is true.
			if (Host.SelectedRows.Count == Rows.Count)
				return ButtonState.Checked;
			return ButtonState.Checked | ButtonState.Inactive;
		}
		#endregion

		#region Draw Header, Footer, or Data

		internal int GetTotalColumnWidth()
		{
			return TotalColumnWidth;
		}

		/// <summary>
		/// Horizontal span of a column: width plus divider, and for the last visible column with
		/// StretchLastColumn the empty space to the right as well; for example total 300 in a
		/// 400-pixel data area adds 100.
		/// </summary>
		internal int GetColumnSpan(int col)
		{
			C1DisplayColumn c1d = DisplayColumns2[col];
			int width = c1d.Width + c1d.ColumnDivider.Thickness;
			// the last column fills the remaining space
			if (StretchLastColumn && TotalColumnWidth < DataArea.Width && col == this.GetPrevVisibleColumn(ColumnCount - 1))
				width += DataArea.Width - TotalColumnWidth;
			return width;
		}

		/// <summary>
		/// Header cell rectangle in host coordinates; frozen columns ignore ScrollLeft, scrollable
		/// ones are shifted left by it, and right-to-left mirrors the position from the right edge.
		/// </summary>
		internal virtual Rectangle GetHeaderRect(int col)
		{
			if (!ShowColumnHeaders) return Rectangle.Empty;

			Rectangle r = HeaderArea;
			r.Height = HeaderHeight;
			C1DisplayColumn c1d = DisplayColumns2[col];

			int offset = 0;
			if ( col >= FixedColumns.Count )
				offset = ScrollLeft;

			r.Width = this.GetColumnSpan(col);
			// Left-to-right example: left 10, selector 17, OffsetX 200, ScrollLeft 50 gives X =
			// 177.
			if (Host.RightToLeft != RightToLeft.Yes)
				r.X = ClientBounds.Left + RecordSelectorWidth2 + c1d.OffsetX - offset;
			else
				r.X = ClientBounds.Right - RecordSelectorWidth2 - c1d.OffsetX - r.Width + offset;
			return r;
		}

		/// <summary>
		/// Footer cell rectangle that reuses header geometry by forcing ShowColumnHeaders true for
		/// the call, so GetHeaderRect does not return Empty when headers are hidden.
		/// </summary>
		protected internal virtual Rectangle getColumnFooterRect(int col)
		{
			if (!ShowColumnFooters) return Rectangle.Empty;

			bool showHeaders = ShowColumnHeaders;
			ShowColumnHeaders = true;
			Rectangle r = this.GetHeaderRect(col);
			// The flag is put back at once, so the caller sees no change in header visibility.
			ShowColumnHeaders = showHeaders;
			r.Y = FooterArea.Top;
			r.Height = FooterHeight;
			return r;
		}

		/// <summary>
		/// Draws a 3D border just outside ClientRect on each side in borderSide by widening the
		/// rectangle 2 pixels on that side; style None draws nothing, FixedSingle is flat, anything
		/// else is sunken.
		/// </summary>
		private void DrawBorder(PaintEventArgs e)
		{
			if (borderSide == 0 || Host == null) return;

			Border3DStyle style = Border3DStyle.Sunken;
			switch (BorderStyle)
			{
				case System.Windows.Forms.BorderStyle.None:
					return;
				case System.Windows.Forms.BorderStyle.FixedSingle:
					style = Border3DStyle.Flat;
					break;
			}

			Rectangle r = ClientRect;
			if ((borderSide & Border3DSide.Left) != 0)
			{
				r.X -= 2;
				r.Width += 2;
			}
			if ((borderSide & Border3DSide.Right) != 0)
			{
				r.Width += 2;
			}
			if ((borderSide & Border3DSide.Top) != 0)
			{
				r.Y -= 2;
				r.Height += 2;
			}
			if ((borderSide & Border3DSide.Bottom) != 0)
			{
				r.Height += 2;
			}
			ControlPaint.DrawBorder3D(e.Graphics, r, style, BorderSide);
		}

		/// <summary>
		/// Returns a copy so per-paint changes to borders, images or alignment never reach the
		/// column's own heading style.
		/// </summary>
		internal Style GetHeadingStyle(C1DisplayColumn c)
		{
			return c.HeadingStyle.Duplicate();
		}

		// mirrors near/far alignment for right-to-left display of non-string columns
		private AlignHorzEnum AdjustAlignmentForRtl(AlignHorzEnum align, Type type)
		{
			// String columns keep their alignment; centre alignment is never changed.
			AlignHorzEnum result = align;
			if (Host.RightToLeft == RightToLeft.Yes && type != typeof(string))
			{
				if (result == AlignHorzEnum.Near)
					result = AlignHorzEnum.Far;
				else if (result == AlignHorzEnum.Far)
					result = AlignHorzEnum.Near;
			}
			return result;
		}

		/// <summary>
		/// Paints one column header: press and popup-hover borders, divider suppression, sort
		/// arrow, right-to-left alignment and hot or pressed state, through the owner renderer when
		/// one is set.
		/// </summary>
		internal void DrawHeaderCell(Graphics g, int col, Rectangle clip)
		{
			C1DisplayColumn dc = DisplayColumns2[col];
			if (dc == null || !dc.Visible) return;

			Rectangle r = this.GetHeaderRect(col);
			if (!clip.IntersectsWith(r)) return;

			Style s = this.GetHeadingStyle(dc);
			// A header button pressed on this column is drawn flat; in popup flat mode a hovered
			// header is drawn raised.
			if (PressedButton == global::PressedButtonKind.b && col == PressedColumn)
			{
				s.Borders.BorderType = BorderTypeEnum.Flat;
			}
			else if (Host.FlatMode == FlatModeEnum.Popup && splitTracker.TryHit(global::DragDropTarget.Header, r, col, 0))
			{
				s.Borders.BorderType = BorderTypeEnum.Raised;
			}

			if (!dc.HeaderDivider)
				s.Borders.Right = 0;
			// Removing the left border where the previous column hides its divider avoids a line
			// between those two headers.
			if (col != this.FirstVisibleColumn(0) && !DisplayColumns2[col - 1].HeaderDivider)
				s.Borders.Left = 0;

			Bitmap sortImage = null;
			// The sort arrow comes from the data column's sort indicator and is placed to the
			// right of the caption.
			if (dc.dataColumnSource.sortIndicator == SortDirEnum.Ascending)
				sortImage = (Bitmap)Host.ImageTable[global::ImageKeys.SortAsc];
			else if (dc.dataColumnSource.sortIndicator == SortDirEnum.Descending)
				sortImage = (Bitmap)Host.ImageTable[global::ImageKeys.SortDesc];

			if (sortImage != null)
			{
				s.ForegroundImage = sortImage;
				s.ForeGroundPicturePosition = ForeGroundPicturePositionEnum.RightOfText;
			}

			if (Host.RightToLeft == RightToLeft.Yes)
				s.HorizontalAlignment = this.AdjustAlignmentForRtl(s.HorizontalAlignment, dc.dataColumnSource.ColumnType);

			bool pressed = false;
			bool hot = false;
			Point tmp = new Point(Control.MousePosition.X, Control.MousePosition.Y);
			Point pos = Host.PointToClient(tmp);
			Rectangle hitRect = r;
			// For scrollable headers the hover area is cut to start at the frozen width, so a
			// header partly covered by frozen columns does not react under them.
			if (FixedColumns.Count > 0 && col >= FixedColumns.Count)
				hitRect.Intersect(new Rectangle(VisibleColumnsWidth, 0, 1000, 1000));

			// No hover or pressed look is shown while a column-move insert marker exists.
			if (hitRect.Contains(pos) && clip.Contains(pos) && InsertMarker == null)
			{
				hot = true;
				if (Control.MouseButtons == MouseButtons.Left)
					pressed = true;
			}

			if (Host.Renderer != null)
			{
				int index = Host.Splits.IndexOf(this);
				GridRenderer.CellType ct = GridRenderer.CellType.ColumnHeader;
				if (hot)
					ct = GridRenderer.CellType.ColumnHeaderHot;
				if (pressed)
					ct = GridRenderer.CellType.ColumnHeaderSelected;
				C1.Win.CybeLor.DrawCellFlags df = Host.DrawOwnerCell(g, r, -1, index, col, dc.dataColumnSource.Caption, s, ct);
				// The style draws only the parts the renderer did not report, clipped to the
				// header band.
				s.DrawCellCore(g, r, dc.dataColumnSource.Caption, hot, pressed, HeaderArea, (C1.Win.CybeLor.DrawCellFlags.Border | C1.Win.CybeLor.DrawCellFlags.Content | C1.Win.CybeLor.DrawCellFlags.Background) & ~df);
				return;
			}
			s.DrawCellInBounds(g, r, dc.dataColumnSource.Caption, hot, pressed, HeaderArea);
		}

		/// <summary>
		/// Draws the scrollable header range first and the frozen headers last, so frozen headers
		/// paint over any scrolled header beneath them.
		/// </summary>
		internal void DrawHeaders(PaintEventArgs e)
		{
			if (ShowColumnHeaders)
			{
				for (int i = this.GetFirstVisibleColumn(); i <= this.GetLastVisibleColumn(); i++)
					this.DrawHeaderCell(e.Graphics, i, e.ClipRectangle);

				if (FixedColumns.Count != 0)
				{
					for (int i = 0; i < FixedColumns.Count; i++)
						this.DrawHeaderCell(e.Graphics, i, e.ClipRectangle);
				}
			}
		}

		/// <summary>
		/// Paints one footer cell like DrawHeaderCell, without sort arrows or hover tracking, and
		/// adds the given pen's lines along the top and bottom edges.
		/// </summary>
		internal void DrawFooterCell(PaintEventArgs e, int col, Pen pen)
		{
			C1DisplayColumn dc = DisplayColumns2[col];
			if (dc == null || !dc.Visible) return;

			Rectangle r = getColumnFooterRect(col);
			if (!e.ClipRectangle.IntersectsWith(r)) return;

			Style s = dc.FooterStyle.Duplicate();
			if (PressedButton == global::PressedButtonKind.c && col == PressedColumn)
			{
				s.Borders.BorderType = BorderTypeEnum.Flat;
			}
			else if (Host.FlatMode == FlatModeEnum.Popup && splitTracker.TryHit(global::DragDropTarget.Footer, r, col, 0))
			{
				s.Borders.BorderType = BorderTypeEnum.Raised;
			}

			if (!dc.FooterDivider)
				s.Borders.Right = 0;
			if (col != this.GetNextVisibleColumn(0) && !DisplayColumns2[col - 1].FooterDivider)
				s.Borders.Left = 0;

			if (Host.RightToLeft == RightToLeft.Yes)
				s.HorizontalAlignment = this.AdjustAlignmentForRtl(s.HorizontalAlignment, dc.dataColumnSource.ColumnType);

			s.DrawCellDefault(e.Graphics, r, dc.dataColumnSource.FooterText);
			e.Graphics.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
			e.Graphics.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
		}

		/// <summary>
		/// One pen is shared for all footer cells and disposed after the loops; frozen footers are
		/// drawn after the scrollable range.
		/// </summary>
		internal void DrawFooters(PaintEventArgs e)
		{
			if (ShowColumnFooters)
			{
				Pen pen = new Pen(SystemColors.ControlDark);
				for (int i = this.GetFirstVisibleColumn(); i <= this.GetLastVisibleColumn(); i++)
					this.DrawFooterCell(e, i, pen);
				for (int i = 0; i < FixedColumns.Count; i++)
					this.DrawFooterCell(e, i, pen);
				pen.Dispose();
			}
		}

		internal int GetDividerOffset(int col)
		{
			return 0;
		}

		/// <summary>
		/// Row top in host coordinates: DataArea.Top plus the row's content Y minus the scroll
		/// offset; for example 40 + 90 - 60 = 70, and 0 for an invalid row or no rows.
		/// </summary>
		internal int GetRowTop(int row)
		{
			if ( Rows.Count == 0 || row < 0 || row > RowCount - 1 ) return 0;

			return DataArea.Top + Rows[row].Y - TopRowOffset;
		}

		/// <summary>
		/// Row height including the grid line: the default RowHeight, replaced by the measured
		/// Order on CybeLorBase hosts without a fixed item height, and by an explicit Height on a
		/// visible row over both.
		/// </summary>
		internal int GetRowHeight(int row)
		{
			if ( row < 0 || row > Rows.Count - 1 ) return 0;

			int h = this.RowHeight;

			CybeLorBase tdc = Host as CybeLorBase;
			if ( tdc == null )
			{
				if ( Rows[row].Height > 0 && Rows[row].Visible )
					h = Rows[row].Height + GridLineSettings.Thickness;
				return h;
			}

			if ( !(tdc.SelectionMode == SelectionModeEnum.CheckBox && tdc.AllowRowSizing == RowSizingEnum.AllRows) &&
				tdc.ItemHeightValue == 0 && Rows[row].Order > 0 )
			{
				// Example: Order 17 and a 1-pixel grid line give 18.
				h = Rows[row].Order + GridLineSettings.Thickness;
			}

			if ( Rows[row].Height > 0 && Rows[row].Visible )
			{
				// Example: an explicit Height of 25 gives 26 regardless of Order.
				h = Rows[row].Height + GridLineSettings.Thickness;
			}

			return h;
		}

		/// <summary>
		/// Cell rectangle that always subtracts ScrollLeft, even for frozen columns, and uses the
		/// bare column width without the divider.
		/// </summary>
		private Rectangle GetRawCellRect(int row, int col)
		{
			Rectangle re = HeaderArea;

			re.Y = this.GetRowTop(row);
			re.Height = this.GetRowHeight(row);

			C1DisplayColumn c1d = DisplayColumns2[col];

			if ( Host.RightToLeft != RightToLeft.Yes)
				re.X = ClientBounds.Left + RecordSelectorWidth2 + c1d.OffsetX - ScrollLeft;
			else
				re.X = ClientBounds.Right - RecordSelectorWidth2 - c1d.OffsetX - re.Width + ScrollLeft;

			re.Width = c1d.Width;
			return re;
		}

		/// <summary>
		/// Cell area without divider and grid line, as used for drawing content and editors.
		/// </summary>
		internal Rectangle GetCellBounds(int row, int col)
		{
			return this.GetInnerCellRect(row, col);
		}

		/// <summary>
		/// Room reserved for a cell button: the system scroll bar width when the column has a
		/// button that is shown always or on the active cell, else 0.
		/// </summary>
		internal int GetEditScrollAllowance(int row, int col, bool button, bool buttonAlways, bool activeCell)
		{
			int width = 0;
			if (button && (buttonAlways | activeCell))
				width = SystemInformation.VerticalScrollBarWidth;
			return width;
		}

		/// <summary>
		/// Editor rectangle for the current cell: the style's content area of the inner cell,
		/// narrowed so an editor does not cover the button.
		/// </summary>
		protected virtual Rectangle getEditRect( Style style)
		{
			C1DisplayColumn c1d = DisplayColumns2[CurrentColumn];

			Rectangle rect = this.GetCellBounds(CurrentRow, CurrentColumn);
			rect = style.GetContentRectangle(rect);

			// leave room for the drop-down button
			rect.Width -= this.GetEditScrollAllowance(CurrentRow, CurrentColumn, c1d.IsFocused, c1d.IsPressed, true);

			return rect;
		}

		/// <summary>
		/// Builds the current cell's full style and passes it to getEditRect.
		/// </summary>
		internal Rectangle GetEditRectangle()
		{
			C1DisplayColumn c1d = DisplayColumns2[CurrentColumn];
			Style s = this.BuildCellStyle(CurrentRow, CurrentColumn, GetCellText(CurrentRow, c1d));
			return getEditRect(s);
		}

		/// <summary>
		/// Removes the divider width and the grid line height from the full cell, so content never
		/// paints over the lines.
		/// </summary>
		internal Rectangle GetInnerCellRect(int row, int col)
		{
			Rectangle im = this.GetCellRect(row, col);
			C1DisplayColumn c1d = DisplayColumns2[col];

			im.Width -= c1d.ColumnDivider.Thickness;
			// take the grid line height out
			im.Height -= GridLineSettings.Thickness;
			return im;
		}

		/// <summary>
		/// Rectangle used for painting a cell; equal to GetCellRect here so subclasses can draw
		/// into a different area.
		/// </summary>
		internal virtual Rectangle GetCellRectForDraw(int row, int col)
		{
			return GetCellRect(row, col);
		}

		/// <summary>
		/// Full cell rectangle, including the divider (and the stretch of the last column),
		/// positioned like GetHeaderRect but at the row's top and height.
		/// </summary>
		internal virtual Rectangle GetCellRect(int row, int col)
		{
			Rectangle cell = HeaderArea;
			cell.Y = this.GetRowTop(row);
			cell.Height = this.GetRowHeight(row);

			C1DisplayColumn c1d = DisplayColumns2[col];
			if ( c1d == null) return Rectangle.Empty;

			int offset = 0;
			if ( col >= FixedColumns.Count )
				offset = ScrollLeft;

			cell.Width = this.GetColumnSpan(col);

			if (Host.RightToLeft != RightToLeft.Yes)
				cell.X = ClientBounds.Left + RecordSelectorWidth2 + c1d.OffsetX - offset;
			else
				cell.X = ClientBounds.Right - RecordSelectorWidth2 - c1d.OffsetX - cell.Width + offset;
			return cell;
		}

		internal virtual int GetColumnIndent(C1DisplayColumn c1d)
		{
			return 0;
		}

		/// <summary>
		/// Content area of the cell after the cell style's padding and borders are removed.
		/// </summary>
		internal Rectangle GetPaddedCellRect(int row, int col)
		{
			Rectangle r = this.GetCellBounds(row, col);
			return this.GetCellStyle(row, DisplayColumns2[col]).GetContentRectangle(r);
		}

		/// <summary>
		/// Draws the focus marker on the current cell only while a cell has been painted, the host
		/// has focus and this view is the focused view.
		/// </summary>
		protected virtual void drawMarquee(PaintEventArgs e)
		{
			if (!(MarqueeActive && IsFocused && Host.Layout.FocusedView == this && ColumnCount > 0))
				return;

			Rectangle rect = this.GetCellBounds(CurrentRow, CurrentColumn);
			C1DisplayColumn c1d = DisplayColumns2[CurrentColumn];
			if (!c1d.Visible) return;

			// Overlay columns draw their own button frame, so the marker is pulled in 1 pixel.
			if (c1d.IsOverlay)
				rect.Inflate(-1, -1);
			rect.Intersect(DataArea);

			Pen dark, light;
			global::FocusRectMode mode = FocusRect;
			// Columns edited by a single click (check box, radio button or cycling values) get the
			// system focus rectangle instead of mode g.
			if (mode == global::FocusRectMode.g && this.IsQuickEditColumn())
				mode = global::FocusRectMode.a;

			switch (mode)
			{
				case global::FocusRectMode.a:
					ControlPaint.DrawFocusRectangle(e.Graphics, rect);
					break;

				case global::FocusRectMode.h:
				{
					// In mode h the marker spans from the left of the data area to the right of
					// the last visible column on the current row.
					Rectangle last = this.GetCellBounds(CurrentRow, this.GetLastVisibleColumn());
					rect.X = DataArea.X;
					rect.Width = last.Right - DataArea.Left;
					ControlPaint.DrawFocusRectangle(e.Graphics, rect);
					break;
				}

				// In mode e the left and top edges use the cell's text colour and the right and
				// bottom edges black.
				case global::FocusRectMode.e:
					dark = new Pen(Color.Black, 1f);
					light = new Pen(this.GetCellStyle(CurrentRow, DisplayColumns2[CurrentColumn]).ForeColor, 1f);
					e.Graphics.DrawLine(light, rect.Left, rect.Bottom, rect.Left, rect.Top);
					e.Graphics.DrawLine(light, rect.Left, rect.Top, rect.Right, rect.Top);
					e.Graphics.DrawLine(dark, rect.Right, rect.Top, rect.Right, rect.Bottom);
					e.Graphics.DrawLine(dark, rect.Right, rect.Bottom, rect.Left, rect.Bottom);
					dark.Dispose();
					light.Dispose();
					break;

				case global::FocusRectMode.b:
					dark = new Pen(Color.Black, 1f);
					// Shrinking by 1 keeps the right and bottom edges of DrawRectangle inside the
					// cell.
					rect.Width--;
					rect.Height--;
					e.Graphics.DrawRectangle(dark, rect);
					dark.Dispose();
					break;
			}
		}

		/// <summary>
		/// Fills the corner square where both scroll bars meet and draws the raised split boxes at
		/// the ends of the bars when splitting is allowed.
		/// </summary>
		private void DrawSplitBoxes(PaintEventArgs e)
		{
			if (this.HorizontalScrollBar.Visible && this.VerticalScrollBar.Visible)
			{
				Rectangle sp = ClientBounds;
				sp.Width = this.VerticalScrollBar.Width;
				sp.Height = this.HorizontalScrollBar.Height;

				sp.Y = ClientBounds.Bottom - sp.Height;
				if ( Host.RightToLeft != RightToLeft.Yes)
				{
					sp.X = ClientBounds.Right - sp.Width;
				}
				else
				{
					sp.X = ClientBounds.X;
				}

				Brush b = SystemBrushes.ScrollBar;

				// Under themed flat mode the corner uses the control colour instead of the scroll
				// bar colour.
				if ( this.UseSystemFlat )
				{
					b = SystemBrushes.Control;
				}

				e.Graphics.FillRectangle(b, sp);
			}

			if ( AllowVerticalSplit && VerticalScrollBar.Visible )
			{
				e.Graphics.FillRectangle(SystemBrushes.Control, VerticalSplitRect);
				ControlPaint.DrawBorder3D(e.Graphics, VerticalSplitRect, Border3DStyle.Raised);
			}

			if ( AllowHorizontalSplit && HorizontalScrollBar.Visible )
			{
				e.Graphics.FillRectangle(SystemBrushes.Control, HorizontalSplitRect);
				ControlPaint.DrawBorder3D(e.Graphics, HorizontalSplitRect, Border3DStyle.Raised);
			}
		}

		/// <summary>
		/// Draws the horizontal grid line and the vertical divider on the last pixel row and column
		/// of the cell.
		/// </summary>
		protected virtual void drawCellLines(PaintEventArgs e, Rectangle r, C1DisplayColumn c)
		{
			// DrawRectangle-style coordinates put the far edge one pixel outside, so the rectangle
			// shrinks by 1 before drawing.
			r.Height--;
			r.Width--;
			GridLineSettings.DrawHorizontal(e.Graphics, r);
			c.ColumnDivider.DrawVertical(e.Graphics, r, Host.RightToLeft == RightToLeft.Yes);
		}

		#region Yields appropriate style for current row and column

		internal Style GetCellStyle(int row, C1DisplayColumn c)
		{
			return GetCellStyleOrDefault(row, c, false);
		}

		/// <summary>
		/// Builds the full style for a row and column when the column belongs to this view and the
		/// row has a state entry; otherwise returns a copy of CellStyle.
		/// </summary>
		internal Style GetCellStyleOrDefault(int row, C1DisplayColumn c, bool fetchOnceOnly)
		{
			Style a = null;

			int pl = DisplayColumns2.IndexOf(c);

			if ( pl >= 0 && row < Rows.Count)
			{
				a = this.BuildCellStyle(row, pl, this.GetCellText(row, c).ToString(), fetchOnceOnly, false, true);
			}

			if ( a == null )
				a = CellStyle.Duplicate();

			return a;
		}

		internal virtual Style BuildCellStyle(int row, int col, string sText)
		{
			return this.BuildCellStyle(row, col, sText, false, false, true);
		}

		/// <summary>
		/// Layers a cell's style in this order, each later layer overriding earlier attributes:
		/// CellStyle, even/odd row style, column style, fetched row style, the selection,
		/// current-row or hot-row style, any conditional style, and finally the FetchCellStyle
		/// event, which edits the copy in place.
		/// </summary>
		internal virtual Style BuildCellStyle(int row, int col, string sText, bool fetchOnceOnly, bool concurrent = false, bool enableEvents = true)
		{
			bool isHighlightRow = row == HighlightRow;
			bool isCurrentRow = row == CurrentRow;
			bool isCurrentColumn = col == CurrentColumn;
			CellStyleFlag pr = CellStyleFlag.NormalCell;

			Style s = CellStyle.Duplicate();
			C1DisplayColumn c1d = DisplayColumns2[col];

			if ( AlternatingRows )
			{
				// Row 0 counts as even, so stripes start with the even style.
				if ( (row % 2) == 0)
					s.ApplyInherited(EvenRowStyle2, false);
				else
					s.ApplyInherited(OddRowStyle2, false);
			}

			s.ApplyInherited(c1d.Style, true);

			// The fetched row style is only layered when events are enabled for this call.
			if ( RowStyleFetching & enableEvents ) s.ApplyInherited(FetchedRowStyle, true);

			bool highlighted = false;
			bool selected = false;
			// With fetchOnceOnly the SelectedRows lookup is skipped in this block, so selected
			// stays false.
			if ( !fetchOnceOnly )
			{
				if ( Host.SelectedRows.IndexOf(row) != -1 )
				{
					selected = true;
				}
				// When Host.IsSelectionStored is set, a cell is highlighted only if both its column and its row
				// are selected. Otherwise either one is enough.
				if ( Host.IsSelectionStored )
				{
					if ( c1d.dataColumnSource.selected & selected )
						highlighted = true;
				}
				else if ( c1d.dataColumnSource.selected | selected )
				{
					highlighted = true;
				}
			}

			// Modes Highlight2 and e treat the whole current row as focused for styling.
			bool wholeRow = FocusRect == global::FocusRectMode.Highlight2 || FocusRect == global::FocusRectMode.e;

			if ( Host.IsSelectionStored )
			{
				if ( c1d.dataColumnSource.selected & selected )
					highlighted = true;
			}
			else if ( c1d.dataColumnSource.selected | selected )
			{
				highlighted = true;
			}

			// A combo's drop-down list (its host has an owner control) marks rows by selection.
			if ( Host.OwnerControl != null )
			{
				// In the drop-down list, any selection turns off current-row styling so only the
				// selected rows are marked.
				if ( Host.SelectedRows.Count > 0 )
					isCurrentRow = false;

				// The current-cell style goes to the current row when the whole row is focused, or
				// to the current cell in mode c, and also to cells of a selected column.
				if ( isCurrentRow && (wholeRow || (FocusRect == global::FocusRectMode.c & isCurrentColumn)) || c1d.dataColumnSource.selected )
					s.ApplyInherited(CurrentCellStyle, false);
				else if ( selected )
					s.ApplyInherited(SelectedRowStyle, false);
			}
			else if ( isCurrentRow && Host.SelectionMode == SelectionModeEnum.CheckBox )
			{
				// In check box mode the current row takes the selected-row style.
				s.ApplyInherited(SelectedRowStyle, false);
			}
			else if ( isHighlightRow && Host._hotTracking && Host.SelectionMode != SelectionModeEnum.CheckBox )
			{
				// Hot tracking shows the row under the mouse with the selected-row style, except
				// in check box mode.
				s.ApplyInherited(SelectedRowStyle, false);
			}
			else if ( highlighted )
			{
				s.ApplyInherited(CurrentCellStyle, false);
			}

			// These flags describe the cell's state to conditional styles and to the
			// FetchCellStyle handler.
			if ( selected )
				pr |= CellStyleFlag.SelectedRow;

			if ( isCurrentRow )
			{
				if ( wholeRow ) pr |= CellStyleFlag.MarqueeRow;
				if ( isCurrentColumn ) pr |= CellStyleFlag.CurrentCell;
			}

			if ( c1d.Style.HasCellConditions() )
			{
				Style s2 = null;
				// A conditional style is layered when one of the column's conditions matches the
				// flags and the cell text.
				if ( c1d.Style.FindStyle(out s2, pr, sText) ) s.ApplyInherited(s2, false);
			}

			if ( c1d.FetchStyle & enableEvents )
			{
				int index = this.Host.Splits.IndexOf(this);
				FetchCellStyleEventArgs _a = new FetchCellStyleEventArgs(pr, index, row, col, s);
				Host.RaiseFetchCellStyle(_a);
			}

			return s;
		}
		#endregion

		#region General rendering of the cells

		/// <summary>
		/// Draws a cell's button when the column has one and it is shown always or on the active
		/// cell: a text button fills the content area, a plain button takes a scroll bar wide strip
		/// on the right; r is narrowed to where the caller's text may go.
		/// </summary>
		protected virtual bool renderInnerCell( Graphics g, Style style, ref Rectangle r, int col, int row,
			string val, bool button, bool buttonText, bool buttonAlways, bool activecell, Image buttonPicture)
		{
			if ( (button | buttonText) && (buttonAlways | activecell) )
			{
				style.Borders.Draw(g, r);

				// From here r is the area inside the cell's borders.
				r = style.GetContentRectangle(r);

				if ( buttonText )
				{
					bool followpushed = false;
					// force and followpushed decide together whether the text button is drawn
					// pressed.
					bool force = false; // for flat mode reconciliation

					// A held mouse button on the active cell always draws the button pressed.
					if ( activecell && this.PressedState != ButtonState.Normal )
					{
						force = followpushed = true;
					}
					else if ( Host.FlatMode == FlatModeEnum.Flat )
					{
						followpushed = true;
					}
					else if ( Host.FlatMode == FlatModeEnum.Popup )
					{
						// In popup mode the button looks pushed unless the mouse is over it.
						force = followpushed = !this.splitTracker.TryHit(global::DragDropTarget.Cell, r, col, row);
					}

					if ( UseSystemFlat )
					{
						// Text is drawn without filling the background, then the themed button is
						// drawn over the content rectangle.
						style.Attributes.SetAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.Opaque, false);
						style.DrawText(g, r, val);
						Rectangle rnew = style.GetContentRectangle(r);

						global::ButtonDrawState np = global::ButtonDrawState.Normal;
						if ( force & followpushed )
						{
							np = global::ButtonDrawState.Pressed;
						}
						else
						{
							Point tmp = new Point(Control.MousePosition.X, Control.MousePosition.Y);
							Point pos = Host.PointToClient(tmp);
							Rectangle rr = rnew;
							rr.Inflate(-1, -1);
							// The themed button shows the hot state when the mouse is inside it,
							// with a 1-pixel margin.
							if ( rr.Contains(pos) )
							{
								np = global::ButtonDrawState.Hot;
							}
						}
						style.Borders.Draw(g, r);
						rnew.Inflate(1, 1);
						this.Host.Theme.DrawButton(g, rnew, np);
					}
					else
					{
						// Without themes, the pushed look is a flat border and the normal look a
						// raised one, on control-coloured background.
						if ( followpushed )
						{
							style.Borders.BorderType = BorderTypeEnum.Flat;
						}
						else
						{
							style.Borders.BorderType = BorderTypeEnum.Raised;
						}

						style.BackColor = SystemColors.Control;
						style.Borders.Draw(g, r);

						// The content shifts 2 pixels right and down so the caption looks pressed
						// in.
						if ( followpushed & force )
						{
							r.X += 2;
							r.Width -= 2;
							r.Y += 2;
							r.Height -= 2;
						}

						r = style.GetContentRectangle(r);
					}
				}
				else
				{
					// drop-down button at the right side of the cell
					Rectangle rp = r;
					rp.Width = SystemInformation.VerticalScrollBarWidth;
					// The caller's text area ends where the drop-down button begins.
					r.Width -= SystemInformation.VerticalScrollBarWidth;

					rp.X = r.Right;

					ButtonState bu = ButtonState.Normal;

					// On the active cell the button state follows PressedState; elsewhere it
					// depends on flat mode and popup hover.
					if ( activecell )
					{
						bu = PressedState;
					}
					else if ( Host.FlatMode == FlatModeEnum.Flat )
					{
						bu = ButtonState.Flat;
					}
					else if ( Host.FlatMode == FlatModeEnum.Popup )
					{
						bu = (this.splitTracker.TryHit(global::DragDropTarget.Cell, rp, col, row) ? ButtonState.Normal : ButtonState.Flat);
					}

					// A custom picture is drawn 2 pixels inside the button with a raised border in
					// the normal state and a flat one otherwise.
					if ( buttonPicture != null)
					{
						rp.Inflate(-2, -2);
						g.DrawImage(buttonPicture, rp);

						Border3DStyle borderstyle = (bu == ButtonState.Normal ? Border3DStyle.Raised : Border3DStyle.Flat);
						borderstyle |= Border3DStyle.Adjust;
						ControlPaint.DrawBorder3D(g, rp, borderstyle);
					}
					else if ( UseSystemFlat )
					{
						global::ButtonDrawState np = global::ButtonDrawState.Normal;
						if ( bu != ButtonState.Normal)
						{
							np = global::ButtonDrawState.Pressed;
						}
						else
						{
							Point tmp = new Point( Control.MousePosition.X, Control.MousePosition.Y );
							Point pointToClient = Host.PointToClient(tmp);
							Rectangle rect = new Rectangle( rp.Left + 1, rp.Top + 1, rp.Width - 2, rp.Height - 2 );
							if ( rect.Contains(pointToClient) )
							{
								np = global::ButtonDrawState.Hot;
							}
						}
						Host.Theme.DrawComboBox(g, rp, np);
					}
					else
					{
						ControlPaint.DrawComboButton(g, rp, bu);
					}
				}
			}

			// Always reports false, so DrawCellContent goes on to draw the text in the narrowed
			// area.
			return false;
		}

		/// <summary>
		/// Paints a cell's content: the owner renderer first when one is set, then the style draws
		/// whatever the renderer did not, with room kept for any cell button.
		/// </summary>
		internal void DrawCellContent(Graphics g, Style style, Rectangle rect, int row, int col, string text)
		{
			bool current = this.IsCurrentCell(row, col);
			bool highlighted = this.IsHighlighted(row, col);
			C1.Win.CybeLor.DrawCellFlags drawn = C1.Win.CybeLor.DrawCellFlags.None;

			if (Host.Renderer != null)
			{
				int index = Host.Splits.IndexOf(this);
				// The cursor cell type takes priority over highlight when a cell is both current
				// and highlighted.
				GridRenderer.CellType ct = GridRenderer.CellType.Normal;
				if (highlighted)
					ct = GridRenderer.CellType.Highlight;
				if (current)
					ct = GridRenderer.CellType.Cursor;
				drawn = Host.DrawOwnerCell(g, rect, row, index, col, text, style, ct);
			}

			if ((drawn & C1.Win.CybeLor.DrawCellFlags.Border) == 0)
				style.Borders.Draw(g, rect);

			rect = style.GetContentRectangle(rect);
			// After the border has been drawn it is turned off, so text drawing does not draw it
			// again.
			style.Borders.BorderType = BorderTypeEnum.None;

			C1DisplayColumn c1d = DisplayColumns2[col];
			// The column flags are passed as button, text button, always-show and picture in that
			// order.
			if (!renderInnerCell(g, style, ref rect, col, row, text, c1d.IsFocused, c1d.IsOverlay, c1d.IsPressed, current, c1d.dataColumnSource.HeaderImage))
			{
				// When the renderer filled the background, the style draws its text without its
				// own background fill.
				if ((drawn & C1.Win.CybeLor.DrawCellFlags.Background) != 0)
					style.data.SetAttribute(C1.Win.GaldaTia.Styles.AttributeFlags.Opaque, false);
				if ((drawn & C1.Win.CybeLor.DrawCellFlags.Content) == 0)
					style.DrawText(g, rect, text);
			}
		}

		#endregion

		#region Drawn Data Cells

		internal virtual bool IsCurrentCell(int xrows, int xcol)
		{
			return CurrentRow == xrows && CurrentColumn == xcol;
		}

		/// <summary>
		/// A cell is highlighted when its row is selected, its column is selected, or, with stored
		/// selection, both.
		/// </summary>
		internal virtual bool IsHighlighted(int xrows, int xcol)
		{
			C1DisplayColumn c1d = DisplayColumns2[xcol];
			bool pcm = false;
			bool selected = false;

			if ( Host.SelectedRows.IndexOf(xrows) != -1 )
				selected = true;

			if ( Host.IsSelectionStored )
			{
				if ( c1d.dataColumnSource.selected & selected ) pcm = true;
			}
			else if ( c1d.dataColumnSource.selected | selected )
			{
				pcm = true;
			}
			return pcm;
		}

		/// <summary>
		/// Paints one cell: skips hidden columns and cells that are empty or outside the clip, lets
		/// an OwnerDrawCell handler take over, draws content and grid lines, and marks that a focus
		/// marker may be drawn.
		/// </summary>
		internal virtual void DrawCell(PaintEventArgs e, int row, int col)
		{
			C1DisplayColumn dc = this.DisplayColumns2[col];
			if (dc == null || !dc.Visible)
				return;

			string sText = this.GetCellText( row, dc);
			Style s = this.BuildCellStyle(row, col, sText);

			Rectangle rError = GetCellRect(row, col);
			// The clip test uses GetCellRect while painting uses GetCellRectForDraw, which
			// subclasses may make differ.
			if (rError.Width <= 0 || rError.Height <= 0 || !e.ClipRectangle.IntersectsWith(rError))
				return;
			rError = GetCellRectForDraw(row, col);

			if (Host.RightToLeft == RightToLeft.Yes)
			{
				s.HorizontalAlignment = this.AdjustAlignmentForRtl(s.HorizontalAlignment, dc.dataColumnSource.ColumnType);
			}

			Rectangle inner = this.GetCellBounds(row, col);

			if ( dc.OwnerDraw )
			{
				int index = this.Host.Splits.IndexOf(this);
				OwnerDrawCellEventArgs _e = new OwnerDrawCellEventArgs(e.Graphics, rError, index, row, col, sText, s, dc);
				this.Host.RaiseOwnerDrawCell(_e);
				// A handled owner-draw cell still gets grid lines, so the grid stays continuous.
				if ( _e.Handled )
				{
					drawCellLines(e, rError, dc);
					return;
				}
			}

			this.DrawCellContent(e.Graphics, s, inner, row, col, sText);

			drawCellLines(e, rError, dc);

			if ( !ReadOnlyCell && row == CurrentRow && FocusRect == global::FocusRectMode.h || col == CurrentColumn )
			{
				MarqueeActive = true;
			}
		}

		/// <summary>
		/// True when the row's vertical span touches the clip rectangle, ends included.
		/// </summary>
		internal bool IsRowInClip(int row, Rectangle rn)
		{
			int starty = this.GetRowTop( row);
			int height = this.GetRowHeight( row );

			if ( starty > rn.Bottom || starty + height < rn.Top)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Paints an empty cell in a blank row: the column position comes from a real row, the
		/// vertical position from rn, and yDelta (the continued row index) chooses the stripe
		/// style.
		/// </summary>
		internal virtual void DrawEmptyCell(PaintEventArgs e, int row, int yDelta, int col, Rectangle rn)
		{
			C1DisplayColumn dc = this.DisplayColumns2[col];
			if (dc == null || !dc.Visible)
				return;

			Style s = CellStyle.Duplicate();

			Rectangle rc = this.GetCellRect(row, col);
			rc.Y = rn.Y;

			if ( AlternatingRows )
			{
				if ( (yDelta % 2) == 0)
					s.ApplyInherited(EvenRowStyle2, false);
				else
					s.ApplyInherited(OddRowStyle2, false);
			}
			s.ApplyInherited(DisplayColumns2[col].Style, true);

			s.DrawCellDefault(e.Graphics, rc, "");
			drawCellLines(e, rc, DisplayColumns2[col]);
		}

		// fills the space below the last row with empty rows
		internal void DrawEmptyRows(PaintEventArgs e)
		{
			int rowCount = this.RowCount;
			int Btvr = GetBottomRow();

			// Blank rows start one default RowHeight below the bottom visible row, or at the top
			// of the data area when there are no rows or that row has no height.
			Rectangle rn = this.GetCellRect(Btvr, this.GetFirstVisibleColumn());

			if ( rowCount == 0 || rn.Height <= 0 )
				rn.Y = DataArea.Top;
			else
				rn.Y += this.RowHeight;

			rn.Height = this.RowHeight;

			if ( rn.Bottom < DataArea.Bottom )
			{
				// The continued row index keeps stripe parity going; for example, a last row of 9
				// makes the first blank row index 10, which gets the even style.
				int ltvr = Btvr + 1;
				while ( rn.Top < DataArea.Bottom )
				{
					for (int i = GetFirstVisibleColumn(); i <= GetLastVisibleColumn(); i ++)
						DrawEmptyCell(e, Btvr, ltvr, i, rn);

					// Frozen columns are painted after the scrollable range, as in DrawHeaders.
					for (int i = 0; i < FixedColumns.Count ; i ++)
						DrawEmptyCell(e, Btvr, ltvr, i, rn);

					rn.Offset(0, this.RowHeight);
					ltvr++;
				}
			}
		}

		/// <summary>
		/// Paints every visible row from top to bottom that meets the clip, each cell in display
		/// order, then blank rows when the host asks for them.
		/// </summary>
		protected virtual void drawCells(PaintEventArgs e)
		{
			if ( this.GetFirstVisibleColumn() < 0) return;

			if ( Rows.Count == 0 ) return;

			int ps = Host.Splits.IndexOf(this);

			for (int i = GetTopRow(); i <= GetBottomRow(); i ++)
			{
				if ( RowStyleFetching )
				{
					// A fresh copy each row keeps one row's fetched style from leaking into the
					// next row.
					FetchedRowStyle = CellStyle.Duplicate();
					FetchRowStyleEventArgs e_ = new FetchRowStyleEventArgs(ps, i, FetchedRowStyle);
					Host.RaiseFetchRowStyle(e_);
				}

				if ( this.IsRowInClip(i, e.ClipRectangle) )
				{
					for (int j = 0; j < DisplayColumns2.Count; j ++)
						this.DrawCell(e, i, j);
				}
			}

			if ( Host._blank_rows_flag )
				this.DrawEmptyRows(e);
		}

		/// <summary>
		/// True when the laid-out rows are taller than the data area; a negative data height never
		/// asks for a bar.
		/// </summary>
		internal bool NeedsVerticalScrollBar()
		{
			if ( DataArea.Height < 0 ) return false;
			return TotalRowHeight > DataArea.Height;
		}

		/// <summary>
		/// Horizontal counterpart: true when the laid-out columns are wider than the data area.
		/// </summary>
		protected virtual bool needsHorzSB()
		{
			if ( DataArea.Width < 0 ) return false;
			return TotalColumnWidth > DataArea.Width;
		}
		#endregion

		#endregion

		#region visible rows and columns

		/// <summary>
		/// The four scans return the first visible index at or after, or at or before, the start,
		/// or -1 when there is none.
		/// </summary>
		internal int FirstVisibleColumn(int xcol)
		{
			for (; xcol < ColumnCount; xcol++)
				if ( DisplayColumns2[xcol].Visible )
					return xcol;
			return -1;
		}

		internal int FirstVisibleRowFrom(int xrows)
		{
			if ( xrows >= 0)
			{
				for (int count = Rows.Count; xrows < count; xrows++)
				{
					if ( Rows[xrows].Visible )
						return xrows;
				}
			}
			return -1;
		}

		internal int LastVisibleRowFrom(int xrow)
		{
			for (; xrow >= 0; xrow--)
				if ( Rows[xrow].Visible )
					return xrow;
			return -1;
		}

		internal int LastVisibleColumnFrom(int xcol)
		{
			for (; xcol >= 0; xcol--)
				if ( DisplayColumns2[xcol].Visible )
					return xcol;
			return -1;
		}

		#endregion

		#region Scrolling

		/// <summary>
		/// Caps a horizontal value at the bar's Maximum; lower values pass unchanged.
		/// </summary>
		internal virtual int ClampHorizontalScroll(int xcol)
		{
			if ( xcol > this.HorizontalScrollBar.Maximum )
				xcol = HorizontalScrollBar.Maximum;

			return xcol;
		}

		/// <summary>
		/// Sets the horizontal bar only when it is flagged visible, capped at its Maximum.
		/// </summary>
		internal void SetHorizontalBarValue(int value)
		{
			if ( this.HorizontalScrollBar.VisibleFlag )
			{
				if ( value > this.HorizontalScrollBar.Maximum )
					value = HorizontalScrollBar.Maximum;

				HorizontalScrollBar.Value = value;
			}
		}

		internal int GetTopRowOffset()
		{
			return TopRowOffset;
		}

		internal int GetScrollLeft()
		{
			return ScrollLeft;
		}

		/// <summary>
		/// Copies this view's vertical offset to every other view in the same row group, so they
		/// scroll together.
		/// </summary>
		internal virtual void SyncScroll()
		{
			int b = this.GetTopRowOffset();
			foreach ( View mg in Host.Splits )
			{
				if ( mg != this && RowGroupIndex == mg.RowGroupIndex )
				{
					mg.SetVerticalBarValue(b);
				}
			}
		}

		/// <summary>
		/// Caps a vertical value at the bar's Maximum.
		/// </summary>
		internal virtual int ClampVerticalScroll(int value)
		{
			if ( value > VerticalScrollBar.Maximum )
				value = VerticalScrollBar.Maximum;
			return value;
		}

		/// <summary>
		/// The value is applied when the bar is visible or already flagged to become visible.
		/// </summary>
		internal void SetVerticalBarValue(int value)
		{
			if ( VerticalScrollBar.Visible || VerticalScrollBar.VisibilityFlag )
			{
				VerticalScrollBar.Value = this.ClampVerticalScroll(value);
			}
		}

		/// <summary>
		/// The vertical bar works in pixels: range 0 to TotalRowHeight - 1 and a page equal to the
		/// data height, so with 1000 and 300 the reachable top offset is 700.
		/// </summary>
		internal void SetVBarPages()
		{
			VerticalScrollBar.Minimum = 0;
			VerticalScrollBar.Maximum = TotalRowHeight - 1;
			if ( DataArea.Height > 0 )
				VerticalScrollBar.LargeChange = DataArea.Height;
			VerticalScrollBar.SmallChange = 1;
		}

		/// <summary>
		/// Horizontal counterpart in pixels over TotalColumnWidth and the data width.
		/// </summary>
		protected virtual void setHBarPages()
		{
			HorizontalScrollBar.Minimum = 0;
			HorizontalScrollBar.Maximum = TotalColumnWidth - 1;
			if ( DataArea.Width > 0 )
				HorizontalScrollBar.LargeChange = DataArea.Width;
			HorizontalScrollBar.SmallChange = 1;
		}

		/// <summary>
		/// Places the vertical bar along the far edge of the header area (the left in
		/// right-to-left), under the split box when vertical splitting is allowed, running down to
		/// the pane bottom.
		/// </summary>
		internal void PositionVerticalBar()
		{
			Rectangle rect = HeaderArea;
			if ( Host.RightToLeft != RightToLeft.No )
				rect.Width += RecordSelectorWidth2;

			int offset = 0;
			if ( AllowVerticalSplit )
				offset = VerticalSplitRect.Height;

			if ( Host.RightToLeft == RightToLeft.Yes )
			{
				// In right-to-left the bar sits just left of the header area, by its width only
				// when it is flagged visible.
				int width = VerticalScrollBar.VisibilityFlag ? VerticalScrollBar.Width : 0;
				VerticalScrollBar.Location = new Point(rect.Left - width, rect.Top + offset);
			}
			else
			{
				VerticalScrollBar.Location = new Point(rect.Right - VerticalScrollBar.Width, rect.Top + offset);
			}

			VerticalScrollBar.ScrollBarHeight = ClientRect.Bottom - rect.Top - offset;
		}

		/// <summary>
		/// Places the horizontal bar along the pane bottom, starting after the split box when
		/// horizontal splitting is allowed.
		/// </summary>
		internal void PositionHorizontalBar()
		{
			int width = HorizontalSplitRect.Width;
			if ( !AllowHorizontalSplit )
				width = 0;

			Point location = new Point(ClientBounds.Left + width, ClientBounds.Bottom - HorizontalScrollBar.Height);
			HorizontalScrollBar.Location = location;
			HorizontalScrollBar.BarWidth = ClientBounds.Width - width;
		}

		/// <summary>
		/// Recomputes each bar's visibility from its style, shows or hides it, positions it, sets
		/// its range and shortens each bar by the other's thickness; when any visibility changed,
		/// the layout areas are recomputed and the host repainted.
		/// </summary>
		internal void UpdateScrollBars()
		{
			if (VerticalScrollBar == null || HorizontalScrollBar == null || Host == null)
				return;

			bool previous = VerticalScrollBar.VisibilityFlag;
			bool changed = false;

			switch (this.VerticalScrollBar.Style)
			{
				case ScrollBarStyleEnum.None:
					if ( this.VerticalScrollBar.VisibilityFlag ) VerticalScrollBar.VisibilityFlag = false;
					break;

				case ScrollBarStyleEnum.Automatic:
					// With automatic style only the first view in its layout row carries a
					// vertical bar, and only when the rows overflow.
					if ( Host.Layout.IsFirstInRow(this) )
						VerticalScrollBar.VisibilityFlag = this.NeedsVerticalScrollBar();
					else
						VerticalScrollBar.VisibilityFlag = false;
					break;

				case ScrollBarStyleEnum.Always:
					VerticalScrollBar.VisibilityFlag = true;
					break;
			}

			if (VerticalScrollBar.VisibilityFlag != previous)
			{
				VerticalScrollBar.SetVisible(VerticalScrollBar.VisibilityFlag);
				changed = true;
				this.InvalidateHost();
			}

			this.PositionVerticalBar();

			if ( VerticalScrollBar.VisibilityFlag )
			{
				this.SetVBarPages();

				// With both bars shown the vertical bar stops above the horizontal one.
				if ( HorizontalScrollBar.VisibleFlag )
					VerticalScrollBar.ScrollBarHeight -= HorizontalScrollBar.Height;
			}

			previous = HorizontalScrollBar.VisibleFlag;
			switch (this.HorizontalScrollBar.Style)
			{
				case ScrollBarStyleEnum.None:
					if ( HorizontalScrollBar.VisibleFlag ) HorizontalScrollBar.VisibleFlag = false;
					break;

				case ScrollBarStyleEnum.Automatic:
					// With automatic style only the first view in its layout column carries a
					// horizontal bar.
					if ( Host.Layout.IsFirstInColumn(this) )
						HorizontalScrollBar.VisibleFlag = needsHorzSB();
					else
						HorizontalScrollBar.VisibleFlag = false;
					break;

				case ScrollBarStyleEnum.Always:
					HorizontalScrollBar.VisibleFlag = true;
					break;
			}

			if (HorizontalScrollBar.VisibleFlag != previous)
			{
				HorizontalScrollBar.SetVisible(HorizontalScrollBar.VisibleFlag);
				changed = true;
				this.InvalidateRect(HorizontalSplitRect);
			}

			this.PositionHorizontalBar();

			if ( HorizontalScrollBar.VisibleFlag )
			{
				setHBarPages();
				if ( VerticalScrollBar.VisibilityFlag )
				{
					// The horizontal bar leaves room for the vertical bar, and in right-to-left it
					// also starts after it.
					HorizontalScrollBar.BarWidth -= VerticalScrollBar.Width;

					if ( Host.RightToLeft == RightToLeft.Yes )
						HorizontalScrollBar.Location = new Point( HorizontalScrollBar.Location.X + VerticalScrollBar.Width, HorizontalScrollBar.Location.Y);
				}
			}

			// DataArea depends on bar visibility, so a visibility change needs a new layout.
			if ( changed )
			{
				this.ComputeLayout();
				this.InvalidateHost();
			}
		}

		internal virtual void adjustBottomRow()
		{
			this.adjustBottomRow(this.GetBottomRow());
		}

		/// <summary>
		/// Scrolls so the given row's bottom lines up with the bottom of the data area; if that
		/// would need a negative offset it tries the next row, and at the last row it scrolls to
		/// the top.
		/// </summary>
		protected virtual void adjustBottomRow(int rowidx)
		{
			if ( rowidx < 0 || rowidx >= Rows.Count) return;

			global::SplitItemState fr = Rows[rowidx];

			// Pixels the row's bottom extends below the data area: with data 40 to 340, Y 400,
			// height 20 and offset 100, delta is 40 + 400 + 20 - 100 - 340 = 20, so the new offset
			// is 120.
			int delta = DataArea.Top + fr.Y + this.GetRowHeight(rowidx) - TopRowOffset - DataArea.Bottom;

			if ( TopRowOffset + delta < 0 )
			{
				if ( rowidx + 1 > RowCount - 1 )
				{
					this.SetTopOffset(0);
					this.SetVerticalBarValue(TopRowOffset);
				}
				else
				{
					this.adjustBottomRow(rowidx + 1);
				}

				// Linked views in the same row group follow the new offset.
				this.SyncScroll();
				return;
			}

			this.SetTopOffset(TopRowOffset + delta);
			this.SetVerticalBarValue(TopRowOffset);
			this.SyncScroll();
		}

		/// <summary>
		/// True when the row is on screen, visible and not cut by the data area edges; a single
		/// visible row counts as fully visible.
		/// </summary>
		private bool IsRowFullyVisible(int row)
		{
			if ( row < this.GetTopRow() || row > this.GetBottomRow() ) return false;

			if ( !Rows[row].Visible ) return false;

			if ( this.GetTopRow() == this.GetBottomRow() ) return true;

			if ( partialRow(row) ) return false;

			this.GetBottomRow();
			return true;
		}

		/// <summary>
		/// Scrolls just enough to show a row: rows above the top are brought in with the fill rule,
		/// a cut bottom row is aligned to the bottom, and any other row goes through
		/// ScrollRowIntoView.
		/// </summary>
		internal void EnsureRowVisible(int row)
		{
			if ( this.IsRowFullyVisible(row) ) return;

			if ( row < this.GetTopRow() )
			{
				this.ScrollRowIntoView(row, true);
				return;
			}

			if ( row == this.GetBottomRow() )
			{
				this.adjustBottomRow();
				return;
			}

			this.ScrollRowIntoView(row, true);
		}

		internal void SelectRow(int row)
		{
			this.SetCurrentRow(row);
		}

		/// <summary>
		/// Moves the current row within -1 to Rows.Count - 1, scrolling it into view first; other
		/// values are ignored, and a current row that is already fully shown is left alone.
		/// </summary>
		internal virtual void SetCurrentRow(int xrows)
		{
			if ( xrows < -1 || xrows > Rows.Count - 1 ) return;

			if ( xrows != -1 )
			{
				if ( CurrentRow == xrows && !partialRow(xrows) ) return;

				EnsureRowVisible(xrows);
			}
			else if ( CurrentRow == xrows )
			{
				return;
			}

			setCurrentCell(xrows, CurrentColumn);
		}

		/// <summary>
		/// True when the row and all rows after it fit in the data area height; with height 100 and
		/// 30-pixel rows in a list of five, row 2 gives 90 and fits, row 1 gives 120 and does not.
		/// </summary>
		internal bool RowFitsInView(int row)
		{
			int height = this.GetRowHeight(row);
			row++;
			for (int count = this.RowCount, i = row; i < count; i++)
			{
				height += this.GetRowHeight(i);
				if ( height > DataArea.Height )
					return false;
			}
			return true;
		}

		/// <summary>
		/// Content Y of the row, or 0 when the row is out of range.
		/// </summary>
		internal int GetRowOffset(int row)
		{
			if ( row >= Rows.Count || row < 0 ) return 0;
			return Rows[row].Y;
		}

		/// <summary>
		/// Scrolls so the row's content Y is at the top of the data area.
		/// </summary>
		internal void ScrollToRow(int row)
		{
			this.ScrollToOffset(this.GetRowOffset(row));
		}

		/// <summary>
		/// Sets the offset, moves the vertical bar to it and lets linked views follow.
		/// </summary>
		internal void ScrollToOffset(int offset)
		{
			this.SetTopOffset(offset);
			this.SetVerticalBarValue(TopRowOffset);
			this.SyncScroll();
		}

		internal void ScrollToRowIndex(int row)
		{
			this.ScrollRowIntoView(row, false);
		}

		/// <summary>
		/// Largest row index that can be the top row with the rest still filling the page; with ten
		/// 30-pixel rows and a 100-pixel area it returns 7, since rows 7 to 9 span 90.
		/// </summary>
		internal int GetMaxTopRow()
		{
			int row = this.RowCount - 1;
			int height = DataArea.Height;
			int total = this.GetRowOffset(row) + this.GetRowHeight(row);
			for (; row > 0; row--)
			{
				int offset = this.GetRowOffset(row - 1);
				if ( total - offset > height )
					break;
			}
			return row;
		}

		/// <summary>
		/// When the row and everything after it fit on one page, the view is scrolled to show the
		/// last page; otherwise the row goes to the top; the pane is repainted either way.
		/// </summary>
		internal void ScrollRowIntoView(int row, bool fillView)
		{
			bool fits = this.RowFitsInView(row);
			int offset = this.GetRowOffset(row);
			if ( fits )
			{
				if ( fillView )
				{
					int height = DataArea.Height;
					int total = this.GetRowOffset(this.RowCount - 1) + this.GetRowHeight(this.RowCount - 1);
					// With fillView, walks up from the row to the earliest row from which the rest
					// of the content still fits.
					while ( row > 0 )
					{
						row--;
						int previous = this.GetRowOffset(row);
						if ( total - previous > height )
						{
							fits = false;
							break;
						}
						offset = previous;
					}
					this.ScrollToOffset(offset);
				}
				if ( fits )
				{
					// When everything from the found row to the end fits, the last row is aligned
					// to the bottom of the data area.
					adjustBottomRow(this.RowCount - 1);
				}
			}
			else
			{
				this.ScrollToRow(row);
			}
			this.InvalidateClientArea();
		}

		internal int GetVerticalOffset()
		{
			return TopRowOffset;
		}

		internal int GetHorizontalOffset()
		{
			return ScrollLeft;
		}

		/// <summary>
		/// Changes the vertical offset: the data area and selectors are repainted, the row caches
		/// are cleared, TopIndexChange is raised when the top row changes, and the host layout
		/// links the other views of the row group.
		/// </summary>
		internal void SetTopOffset(int offset)
		{
			if ( TopRowOffset != offset )
			{
				// The top row is read before the change and again after the caches are cleared to
				// detect a change.
				int top = this.GetTopRow();
				this.OnRowOffsetChanged(TopRowOffset, offset);
				TopRowOffset = offset;
				TopRowCache = BottomRowCache = -1;
				if ( top != this.GetTopRow() )
				{
					Host.RaiseTopIndexChange(new SplitEventArgs(Host.Splits.IndexOf(this)));
				}
				Host.Layout.LinkRowMembers(RowGroupIndex, this);
			}
		}

		/// <summary>
		/// Shows the scroll tip just beside the vertical bar at the mouse height, moved to the
		/// other side in right-to-left, and limited to the working area.
		/// </summary>
		internal void ShowVerticalScrollTip(string text, Style style)
		{
			Point pt = Control.MousePosition;
			pt = this.PointToClientPoint(pt);
			pt.X = VerticalScrollBar.Location.X + VerticalScrollBar.Width + 3;
			pt = this.PointToScreenPoint(pt);

			bool rtl = Host.RightToLeft == RightToLeft.Yes;
			if ( rtl )
				pt.X -= VerticalScrollBar.Width + 6;

			global::ToolTipWindow tip = Host.CellTip;
			Rectangle workingArea = SystemInformation.WorkingArea;
			tip.ShowTipAdjusted(text, pt, style.Attributes, workingArea.Size, 10, rtl);
			if ( !tip.Visible )
			{
				tip.Show();
				return;
			}
			tip.Refresh();
		}

		/// <summary>
		/// Handles vertical scroll bar events in whole rows; a cancelled Scroll event puts the bar
		/// back, and most cases write the resulting TopRowOffset back into NewValue so the bar
		/// matches the view.
		/// </summary>
		internal virtual void OnVerticalScroll(ScrollEventArgs e)
		{
			int oldValue = this.VerticalScrollBar.Value;

			CancelEventArgs eFirst = new CancelEventArgs();
			Host.RaiseScroll(eFirst);

			if ( eFirst.Cancel )
			{
				e.NewValue = oldValue;
				return;
			}

			int dcount;
			switch (e.Type)
			{
				case ScrollEventType.First :
					this.SetTopOffset(0);
					TopRowCache = 0;
					break;

				case ScrollEventType.Last :
					this.SetTopOffset(e.NewValue);
					break;

				case ScrollEventType.LargeIncrement :
					if ( this.GetBottomRow() == this.RowCount )
					{
						this.adjustBottomRow();
					}
					else
					{
						// A page down brings the current bottom row in through the no-fill rule of
						// ScrollRowIntoView, which usually makes it the new top row.
						this.ScrollToRowIndex(this.GetBottomRow());
					}
					e.NewValue = TopRowOffset;
					break;

				case ScrollEventType.LargeDecrement :
					dcount = this.GetTopRow();
					int endrow = this.GetBottomRow();
					// A page up moves the top row back by the number of rows currently spanned;
					// for example top 20 and bottom 28 give 12, never below 0.
					dcount -= endrow - dcount;
					if ( dcount < 0 ) dcount = 0;

					this.ScrollToRowIndex(dcount);
					e.NewValue = TopRowOffset;
					break;

				case ScrollEventType.SmallIncrement :
					if ( this.GetBottomRow() == this.RowCount - 1 )
					{
						this.adjustBottomRow();
					}
					else
					{
						// A line down moves the top row by one until the last row is the bottom
						// row, then only aligns it.
						this.ScrollToRowIndex(this.GetTopRow() + 1);
					}
					e.NewValue = TopRowOffset;
					break;

				case ScrollEventType.SmallDecrement :
					dcount = this.GetTopRow();
					if ( dcount > 0 ) dcount --;

					this.ScrollToRowIndex(dcount);
					e.NewValue = TopRowOffset;
					break;

				case ScrollEventType.ThumbTrack :
					// While dragging the thumb the view follows live only when the host tracks
					// scrolling; otherwise it moves at ThumbPosition.
					if ( IsScrollTracking )
						this.SetTopOffset(e.NewValue);

					if ( Host._showScrollTip )
					{
						if ( IsScrollTracking )
						{
							Host.Update();
						}

						int i_ = Host.Splits.IndexOf(this);
						Style h = CellStyle.Duplicate();
						h.BackColor = SystemColors.Info;

						Point pos = this.PointToClientPoint(Control.MousePosition);
						// The tip handler receives the row under the mouse and a tooltip-coloured
						// copy of the cell style.
						FetchScrollTipsEventArgs _e = new FetchScrollTipsEventArgs(i_, this.GetFirstVisibleColumn(), this.GetRowAtPoint(pos), ScrollBarEnum.Vertical, h);
						Host.RaiseFetchScrollTips(_e);
						if ( _e.ScrollTip != null && _e.ScrollTip.Length > 0 )
						{
							this.ShowVerticalScrollTip(_e.ScrollTip, h);
						}
					}
					break;

				case ScrollEventType.ThumbPosition :
					this.SetTopOffset(e.NewValue);
					break;

				// The scroll tip is hidden when scrolling ends.
				case ScrollEventType.EndScroll :
					if ( Host._showScrollTip )
					{
						Host.CellTip.Visible = false;
					}
					break;
			}
		}

		/// <summary>
		/// The four column scans return the next or previous index whose column is visible (and,
		/// for the focusable variants, allows focus), or -1.
		/// </summary>
		internal virtual int GetNextFocusableColumn(int xcol)
		{
			for (; xcol < ColumnCount; xcol++)
			{
				if ( DisplayColumns2[xcol].Visible && DisplayColumns2[xcol].AllowFocus )
					return xcol;
			}
			return -1;
		}

		internal int GetNextVisibleColumn(int xcol)
		{
			for (; xcol < ColumnCount; xcol++)
			{
				if ( DisplayColumns2[xcol].Visible )
					return xcol;
			}
			return -1;
		}

		internal virtual int GetPrevFocusableColumn(int xcol)
		{
			for (; xcol >= 0; xcol--)
			{
				if ( DisplayColumns2[xcol].Visible && DisplayColumns2[xcol].AllowFocus )
					return xcol;
			}
			return -1;
		}

		internal int GetPrevVisibleColumn(int xcol)
		{
			for (; xcol >= 0; xcol--)
			{
				if ( DisplayColumns2[xcol].Visible )
					return xcol;
			}
			return -1;
		}

		internal int GetColumnLeft(int xcol)
		{
			return DisplayColumns2[xcol].OffsetX;
		}

		/// <summary>
		/// Adds column spans from xcol onward and returns false once the running total reaches the
		/// data width; the last column and beyond always return false.
		/// </summary>
		internal bool ColumnFitsInView(int xcol)
		{
			if ( xcol >= ColumnCount - 1 ) return false;

			int width = this.GetColumnSpan(xcol);
			for (int i = xcol; i < ColumnCount; i++)
			{
				width += this.GetColumnSpan(i);
				if ( width >= DataArea.Width )
					return false;
			}
			return true;
		}

		/// <summary>
		/// Scrolls horizontally so a column becomes the first one shown after the frozen columns,
		/// or aligns the last column to the right edge when the tail of the columns fits; frozen
		/// indexes are raised to the first scrollable index.
		/// </summary>
		internal void ScrollToColumn(int xcol)
		{
			if ( xcol < FixedColumns.Count )
				xcol = FixedColumns.Count;

			if ( this.ColumnFitsInView(xcol) )
			{
				this.ScrollToColumnRightEdge(xcol);
			}
			else
			{
				// The column's left edge lands just right of the frozen area: OffsetX 400 with a
				// 150-pixel frozen width gives ScrollLeft 250.
				this.SetScrollLeft(this.GetColumnLeft(xcol) - VisibleColumnsWidth);
				this.SetHorizontalBarValue(ScrollLeft);
				FirstColumnCache = xcol;
				this.GetLastVisibleColumn();
			}

			// In NumberOfColumns size mode, once scrolled exactly to a column start, the host
			// layout recomputes and refreshes split widths.
			if ( SizeMode == SizeModeEnum.NumberOfColumns && ScrollLeft == this.GetColumnLeft(this.GetFirstVisibleColumn()) )
			{
				Host.Layout.ForwardRecalculate();
				Host.Layout.RefreshSplits();
				this.InvalidateHost();
			}
		}

		/// <summary>
		/// Everything that moves with horizontal scrolling: the data area extended up through the
		/// header band and down through the footer band.
		/// </summary>
		protected virtual Rectangle getHScrollRect()
		{
			Rectangle r = DataArea;
			if ( ShowColumnHeaders )
			{
				r.Y -= HeaderHeight;
				r.Height += HeaderHeight;
			}
			if ( ShowColumnFooters )
			{
				r.Height += FooterHeight;
			}
			return r;
		}

		/// <summary>
		/// Repaints the whole horizontally scrolling strip; the old and new offsets are not used to
		/// narrow it.
		/// </summary>
		internal void InvalidateHScroll(int oldLeft, int newLeft)
		{
			Rectangle zz = this.getHScrollRect();
			this.InvalidateRect(zz);
		}

		internal Rectangle GetDataArea()
		{
			return DataArea;
		}

		/// <summary>
		/// A vertical offset change repaints the data area and the record selectors.
		/// </summary>
		internal void OnRowOffsetChanged(int oldOffset, int newOffset)
		{
			this.InvalidateRect(this.GetDataArea());
			this.InvalidateRecordSelectors();
		}

		/// <summary>
		/// Changes the horizontal offset: repaints the scrolling strip, clears column caches and
		/// the first scrollable index, and links the column group; LeftColChange is raised only
		/// without frozen columns.
		/// </summary>
		internal void SetScrollLeft(int left)
		{
			if ( ScrollLeft != left )
			{
				int first = this.GetFirstVisibleColumn();
				this.InvalidateHScroll(ScrollLeft, left);
				ScrollLeft = left;
				FirstColumnCache = LastColumnCache = -1;
				FrozenColumnCount = -1;
				ScrollLeftStart = left;
				if ( first != this.GetFirstVisibleColumn() && FixedColumns.Count == 0 )
				{
					Host.RaiseLeftColChange(new SplitEventArgs(Host.Splits.IndexOf(this)));
				}
				Host.Layout.LinkColumnMembers(ColumnGroupIndex, this);
			}
		}

		/// <summary>
		/// Shows the scroll tip below the horizontal bar at the mouse's X, limited to the working
		/// area.
		/// </summary>
		internal void ShowHorizontalScrollTip(string text, Style style)
		{
			Point pt = Control.MousePosition;
			pt = this.PointToClientPoint(pt);
			pt.Y = HorizontalScrollBar.Location.Y + HorizontalScrollBar.Height + Cursors.Default.Size.Height / 2;
			pt = this.PointToScreenPoint(pt);

			global::ToolTipWindow tip = Host.CellTip;
			Rectangle workingArea = SystemInformation.WorkingArea;
			tip.ShowTip(text, pt, style.Attributes, workingArea.Size);
			if ( !tip.Visible )
			{
				tip.Show();
				return;
			}
			tip.Refresh();
		}

		/// <summary>
		/// Handles horizontal scroll bar events; page moves use the bar's pixel value directly,
		/// line moves step whole columns, and a cancelled Scroll event puts the bar back.
		/// </summary>
		internal virtual void OnHorizontalScroll(ScrollEventArgs e)
		{
			if ( ColumnCount == 0 ) return;

			int oldValue = HorizontalScrollBar.Value;
			CancelEventArgs eFirst = new CancelEventArgs();
			Host.RaiseScroll(eFirst);
			if ( eFirst.Cancel )
			{
				e.NewValue = oldValue;
				return;
			}

			switch (e.Type)
			{
				case ScrollEventType.First:
					this.SetScrollLeft(0);
					break;

				case ScrollEventType.Last:
				case ScrollEventType.LargeIncrement:
				case ScrollEventType.LargeDecrement:
					this.SetScrollLeft(e.NewValue);
					break;

				case ScrollEventType.SmallIncrement:
					// Without frozen columns, a line right shows the next column after the first
					// visible one, or aligns the last column once it is on screen.
					if ( FixedColumns.Count == 0 )
					{
						if ( this.GetLastVisibleColumn() == this.GetPrevVisibleColumn(ColumnCount - 1) )
							this.ScrollToColumnRightEdge(this.GetLastVisibleColumn());
						else
							this.ScrollToColumn(this.GetNextVisibleColumn(this.GetFirstVisibleColumn() + 1));
						e.NewValue = ScrollLeft;
						break;
					}

					// With frozen columns the step is computed from ScrollLeftStart and ScrollLeft
					// is assigned directly, so SetScrollLeft's invalidation and events do not run
					// here; the whole host is repainted instead.
					if ( this.GetLastVisibleColumn() == this.GetPrevVisibleColumn(ColumnCount - 1) )
					{
						this.ScrollToColumnRightEdge(this.GetLastVisibleColumn());
						ScrollAtEdge = false;
					}
					else
					{
						// The next visible column after the first scrollable one becomes the new
						// first scrollable index, and the column just passed adds its width plus
						// divider to the start; for example 80 + 1 moves it 81 pixels.
						FrozenColumnCount = this.GetNextVisibleColumn(this.GetFirstScrollableColumn() + 1);
						C1DisplayColumn c1d = DisplayColumns2[FrozenColumnCount - 1];
						if ( c1d != null )
							ScrollLeftStart += c1d.Width + c1d.ColumnDivider.Thickness;
						ScrollLeft = ScrollLeftStart;
						ScrollAtEdge = true;
					}

					if ( ScrollAtEdge )
						e.NewValue = ScrollLeftStart;
					else
						e.NewValue = ScrollLeft;

					// The value reported to the bar is capped at its Maximum.
					if ( e.NewValue > HorizontalScrollBar.Maximum )
						e.NewValue = HorizontalScrollBar.Maximum;

					this.InvalidateHost();
					break;

				case ScrollEventType.SmallDecrement:
					// A line left goes to the visible column before the first shown one, but never
					// into the frozen range.
					int col = this.GetPrevVisibleColumn(this.GetFirstVisibleColumn() - 1);
					if ( col == FixedColumns.Count - 1 )
						col = this.GetNextVisibleColumn(FixedColumns.Count);
					this.ScrollToColumn(col);
					e.NewValue = this.ClampHorizontalScroll(ScrollLeft);
					break;

				case ScrollEventType.ThumbTrack:
					if ( IsScrollTracking )
						this.SetScrollLeft(e.NewValue);

					if ( Host._showScrollTip )
					{
						if ( IsScrollTracking )
							Host.Update();

						int index = Host.Splits.IndexOf(this);
						Style h = CellStyle.Duplicate();
						h.BackColor = SystemColors.Info;
						FetchScrollTipsEventArgs _e = new FetchScrollTipsEventArgs(index, this.GetFirstVisibleColumn(), this.GetTopRow(), ScrollBarEnum.Horizontal, h);
						Host.RaiseFetchScrollTips(_e);
						if ( _e.ScrollTip != null && _e.ScrollTip.Length > 0 )
						{
							this.ShowHorizontalScrollTip(_e.ScrollTip, h);
						}
					}
					break;

				case ScrollEventType.ThumbPosition:
					this.SetScrollLeft(e.NewValue);
					break;

				case ScrollEventType.EndScroll:
					if ( Host._showScrollTip )
						Host.CellTip.Visible = false;
					if ( SizeMode == SizeModeEnum.NumberOfColumns )
						HorizontalScrollBar.ScrollBar.Invalidate();
					break;
			}
		}

		/// <summary>
		/// Finds the first scrollable column the horizontal bar position falls into and records its
		/// left start; the result is cached in FrozenColumnCount until an offset change resets it.
		/// </summary>
		private int GetFirstScrollableColumn()
		{
			if ( FrozenColumnCount != -1 ) return FrozenColumnCount;

			int value = HorizontalScrollBar.Value;
			int fixedCount = FixedColumns.Count;
			// At position 0 the first scrollable column is the one right after the frozen range.
			if ( value <= 0 )
			{
				FrozenColumnCount = fixedCount;
				return fixedCount;
			}

			int width = 0;
			for (int i = fixedCount; i < ColumnCount; i++)
			{
				C1DisplayColumn c1d = DisplayColumns2[i];
				if ( c1d != null && c1d.Visible )
				{
					width += c1d.Width + c1d.ColumnDivider.Thickness;
					// Example: bar value 100 and scrollable widths 60 and 70 stop at the second
					// column, whose start is 60; if no column passes the value the index stays -1.
					if ( width - value > 0 )
					{
						FrozenColumnCount = i;
						ScrollLeftStart = width - c1d.Width - c1d.ColumnDivider.Thickness;
						break;
					}
				}
			}
			return FrozenColumnCount;
		}

		/// <summary>
		/// Width this pane would like: the spans of the first SizeValue top-line visible columns
		/// plus bar and selector width in NumberOfColumns mode, SizeValue itself in Exact mode, the
		/// current width in Scalable mode, and 0 otherwise.
		/// </summary>
		internal int GetPreferredWidth()
		{
			int width = 0;
			switch (SizeMode)
			{
				case SizeModeEnum.NumberOfColumns:
					if ( VisibleColumnCount > 0 )
					{
						int remaining = SizeValue;
						for (int i = this.GetFirstVisibleColumn(); i < ColumnCount; i++)
						{
							C1DisplayColumn c1d = DisplayColumns2[i];
							if ( c1d.Visible && c1d.SubLine == 0 )
							{
								// Post-decrement lets exactly SizeValue columns through; with 2,
								// the third counted column stops the loop.
								if ( remaining-- <= 0 ) break;
								width += this.GetColumnSpan(i);
							}
						}
						if ( VerticalScrollBar.Visible )
							width += VerticalScrollBar.Width;
						width += RecordSelectorWidth2;
					}
					break;

				case SizeModeEnum.Exact:
					width = SizeValue;
					break;

				case SizeModeEnum.Scalable:
					width = ClientBounds.Width;
					break;
			}
			return width;
		}
		#endregion

		#region hit testing

		/// <summary>
		/// Column under an X position alone, using row 0's geometry; frozen columns are tested
		/// first because they cover the scrolled ones, and edges count for both neighbours with the
		/// left one winning.
		/// </summary>
		protected virtual int pointInColWidth(Point p)
		{
			for (int i = 0; i < FixedColumns.Count; i++)
			{
				C1DisplayColumn c = DisplayColumns2[i];
				if ( c != null && c.Visible )
				{
					Rectangle rcCol = this.GetCellRect(0, i);

					if ( (p.X >= rcCol.Left) && (p.X <= rcCol.Right) )
						return i;
				}
			}

			for (int i = this.GetFirstVisibleColumn(); i <= this.GetLastVisibleColumn(); i ++)
			{
				C1DisplayColumn c = DisplayColumns2[i];
				if ( c != null && c.Visible )
				{
					Rectangle rcCol = this.GetCellRect(0, i);

					if ( (p.X >= rcCol.Left) && (p.X <= rcCol.Right) )
						return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Column hit test: frozen columns from the data area's left edge, scrollable ones clipped
		/// to start after the frozen width so the part hidden under frozen columns does not hit.
		/// </summary>
		internal virtual bool HitTestColumn(Point pos, out int col)
		{
			col = -1;

			for (int i = 0; i < FixedColumns.Count; i ++)
			{
				if ( this.IsPointInColumn(i, pos, DataArea.Left) )
				{
					col = i;
					return true;
				}
			}

			for (int t = this.GetFirstVisibleColumn(); t <= this.GetLastVisibleColumn(); t++)
			{
				if ( this.IsPointInColumn(t, pos, DataArea.Left + VisibleColumnsWidth) )
				{
					col = t;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Row hit test over visible rows, stopping at the first row that starts below the data
		/// area; a shared edge belongs to the upper row.
		/// </summary>
		internal bool HitTestRow(Point pos, out int row)
		{
			row = -1;

			int top = this.GetTopRow();
			for (int bottom = this.GetBottomRow(), i = top; i <= bottom; i++ )
			{
				Rectangle r = HeaderArea;
				r.Y = this.GetRowTop(i);
				r.Height = this.GetRowHeight(i);
				if ( r.Top > DataArea.Bottom || r.Left > DataArea.Right ) break;

				if ( pos.Y >= r.Top && pos.Y <= r.Bottom )
				{
					row = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds the row first, then the column with the same frozen-first clipping as
		/// HitTestColumn, using the row's full cell rectangle.
		/// </summary>
		internal bool HitTestCell(Point pos, out int row, out int col)
		{
			row = -1;
			col = -1;

			if ( this.HitTestRow(pos, out row) )
			{
				col = -1;
				for (int i = 0; i < FixedColumns.Count; i++)
				{
					if ( this.GridImageKey(row, i, pos, DataArea.Left, false) )
					{
						col = i;
						return true;
					}
				}

				for (int i = this.GetFirstVisibleColumn(); i <= this.GetLastVisibleColumn(); i++)
				{
					if ( this.GridImageKey(row, i, pos, DataArea.Left + VisibleColumnsWidth, false) )
					{
						col = i;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True when the point lies in the header of a visible column.
		/// </summary>
		internal bool IsPointInHeader(int field, Point mousept)
		{
			C1DisplayColumn fid = DisplayColumns2[field];
			if ( fid == null || !fid.Visible )
				return false;

			if ( this.GetHeaderRect(field).Contains(mousept) )
				return true;

			return false;
		}

		private bool IsPointInColumn(int col, Point mousept, int left)
		{
			return this.GridImageKey(0, col, mousept, left, true);
		}

		/// <summary>
		/// Hit test on one cell whose left edge is clipped to left; for example a cell starting at
		/// 90 with left 100 is tested from 100 with its width reduced by 10.
		/// </summary>
		internal bool GridImageKey(int row, int col, Point mousept, int left, bool horizontalOnly)
		{
			C1DisplayColumn fid = DisplayColumns2[col];
			if ( fid == null || !fid.Visible )
				return false;

			Rectangle rect = this.GetCellRect(row, col);
			if ( rect.Left < left )
			{
				int newdiff = left - rect.Left;
				rect.X = left;
				rect.Width -= newdiff;
			}
			if ( horizontalOnly )
			{
				// X-only tests include both edges; full tests use Rectangle.Contains, which
				// excludes the right and bottom edges.
				if ( mousept.X >= rect.Left && mousept.X <= rect.Right )
					return true;
			}
			else if ( rect.Contains(mousept) )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Counts a header click only when the release point equals the mouse-down point exactly,
		/// and never in the selector corner.
		/// </summary>
		internal bool HitTestColumnHeader(Point pos, out int colHd)
		{
			colHd = -1;

			if ( pos.X != MouseDownPoint.X || pos.Y != MouseDownPoint.Y ) return false;

			if ( getRecordSelectorRect(-1).Contains(pos) ) return false;

			for (int i = 0; i < FixedColumns.Count; i ++)
			{
				if ( this.IsPointInHeader(i, pos) )
				{
					colHd = i;
					return true;
				}
			}

			for (int t = this.GetFirstVisibleColumn(); t <= this.GetLastVisibleColumn(); t ++)
			{
				if ( this.IsPointInHeader(t, pos) )
				{
					colHd = t;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Finds the visible row whose record selector contains the point; row is left one past the
		/// bottom row when none does.
		/// </summary>
		internal bool EnterKeyAction(Point a, out int row)
		{
			row = this.GetTopRow();

			while ( row <= this.GetBottomRow() )
			{
				if ( getRecordSelectorRect(row).Contains(a) )
					return true;

				row = row + 1;
			}

			return false;
		}

		/// <summary>
		/// True only when both a row and a column are hit; col stays -1 when the row test fails.
		/// </summary>
		internal virtual bool HitTest(Point pos, out int row, out int col)
		{
			col = -1;
			return this.HitTestRow(pos, out row) && this.HitTestColumn(pos, out col);
		}

		/// <summary>
		/// True when the current row's cell in this column reaches past the left or right of the
		/// data area.
		/// </summary>
		internal virtual bool IsColumnPartiallyVisible(int col)
		{
			Rectangle r = this.GetCellRect(CurrentRow, col);
			if ( r.Left < DataArea.Left || r.Right > DataArea.Right )
				return true;
			return false;
		}

		/// <summary>
		/// True when the row's cell in the current column reaches past the top or bottom of the
		/// data area.
		/// </summary>
		protected virtual bool partialRow(int row)
		{
			Rectangle r = this.GetCellRect(row, CurrentColumn);
			if ( r.Bottom > DataArea.Bottom || r.Top < DataArea.Top )
				return true;
			return false;
		}
		#endregion

		#region current cell

		/// <summary>
		/// Changes the column only when it can take focus. Host.TrySetCurrentRow(row) decides whether the row
		/// change happens. Moving onto the add-new row always makes the last row current. Old and
		/// new cells or rows are repainted, and the row/column change event is raised.
		/// </summary>
		protected virtual void setCurrentCell(int row, int col)
		{
			int oldRow = CurrentRow;
			int oldCol = CurrentColumn;
			bool changed = false;

			// The column changes only when the new column allows focus.
			if ( CurrentColumn != col && CanFocusColumn(col) )
			{
				changed = true;
				CurrentColumn = col;
			}

			// The row change is also gated on the target column allowing focus.
			if ( row != CurrentRow && CanFocusColumn(col) )
			{
				changed = true;
				bool newRow = this.IsNewRow(row);
				if ( Host.TrySetCurrentRow(row) )
					CurrentRow = row;
				if ( newRow )
					CurrentRow = this.RowCount - 1;
			}

			if ( changed )
			{
				// Old and new record selectors are repainted so the current-row indicator moves.
				Rectangle r = getRecordSelectorRect(oldRow);
				this.InvalidateRect(r);
				r = getRecordSelectorRect(CurrentRow);
				this.InvalidateRect(r);

				// Row-focus modes repaint both whole rows; other modes repaint only the two cells.
				if ( FocusRect == global::FocusRectMode.h || FocusRect == global::FocusRectMode.Highlight2 || FocusRect == global::FocusRectMode.e )
				{
					this.InvalidateRow(oldRow);
					this.InvalidateRow(CurrentRow);
				}
				else
				{
					r = this.GetCellRect(oldRow, oldCol);
					this.InvalidateRect(r);
					r = this.GetCellRect(CurrentRow, CurrentColumn);
					this.InvalidateRect(r);
				}

				// The event carries the previous row and column.
				RowColChangeEventArgs args = new RowColChangeEventArgs(oldRow, oldCol);
				Host.RaiseRowColChange(args);
			}
		}

		/// <summary>
		/// Sets the focus flag of the display column bound to the given data column.
		/// </summary>
		internal void SetColumnFlag(C1DataColumn column, bool value)
		{
			DisplayColumns2[column].IsFocused = value;
		}
		#endregion

		#region invalidation code

		internal void InvalidateHeader(int col)
		{
			if ( col < 0 ) return;

			if ( ShowColumnHeaders )
			{
				Rectangle r = this.GetHeaderRect(col);
				this.InvalidateRect(r);
			}
		}

		internal void InvalidateFooter(int col)
		{
			if ( ShowColumnFooters )
			{
				Rectangle r = getColumnFooterRect(col);
				this.InvalidateRect(r);
			}
		}

		/// <summary>
		/// Repaints the current cell unless there are no rows or no columns.
		/// </summary>
		protected virtual void invalidateCurrentCell()
		{
			if ( this.RowCount == 0 || ColumnCount == 0 ) return;

			this.InvalidateCell(CurrentRow, CurrentColumn);
		}

		/// <summary>
		/// False when there are no display columns; otherwise the column's AllowFocus decides.
		/// </summary>
		internal virtual bool CanFocusColumn(int col)
		{
			return DisplayColumns2.Count != 0 && DisplayColumns2[col].AllowFocus;
		}

		internal void InvalidateCell(int row, int col)
		{
			if ( this.RowCount == 0 || ColumnCount == 0 ) return;

			Rectangle r = this.GetCellRect(row, col);
			this.InvalidateRect(r);
		}

		/// <summary>
		/// Repaints the visible cells of a column, only when it is frozen or in the visible range.
		/// </summary>
		internal void InvalidateColumn(int col)
		{
			if ( col < FixedColumns.Count || col >= this.GetFirstVisibleColumn() && col <= this.GetLastVisibleColumn() )
			{
				for (int i = this.GetTopRow(); i <= this.GetBottomRow(); i++)
				{
					Rectangle r = this.GetCellRect(i, col);
					this.InvalidateRect(r);
				}
			}
		}

		/// <summary>
		/// Repaints a column's cells row by row, stopping at the first cell outside the data area,
		/// optionally widened by the divider.
		/// </summary>
		private void InvalidateColumnRange(int col, bool includeDivider)
		{
			for (int i = this.GetTopRow(); i <= this.GetBottomRow(); i++)
			{
				Rectangle r = this.GetCellRect(i, col);
				if ( r.Top > DataArea.Bottom || r.Left > DataArea.Right ) break;

				if ( includeDivider )
					r.Width += DisplayColumns2[col].ColumnDivider.Thickness;

				this.InvalidateRect(r);
			}
		}

		internal void InvalidateRecordSelector(int row)
		{
			if ( this.RowCount < 1 ) return;

			Rectangle r = getRecordSelectorRect(row);
			this.InvalidateRect(r);
		}

		/// <summary>
		/// Repaints the header corner, every visible row's selector and the footer corner, only
		/// when selectors are shown and there is at least one row.
		/// </summary>
		private void InvalidateRecordSelectors()
		{
			if ( this.RowCount < 1 ) return;

			if ( ShowRecordSelector )
			{
				if ( ShowColumnHeaders )
				{
					Rectangle r = getRecordSelectorRect(-1);
					this.InvalidateRect(r);
				}
				for (int i = this.GetTopRow(); i <= this.GetBottomRow(); i++)
				{
					Rectangle r = getRecordSelectorRect(i);
					this.InvalidateRect(r);
				}
				if ( ShowColumnFooters )
				{
					Rectangle r = getRecordSelectorRect(-2);
					this.InvalidateRect(r);
				}
			}
		}

		private void InvalidateHeaders()
		{
			for (int i = this.GetFirstVisibleColumn(); i <= this.GetLastVisibleColumn(); i++)
				this.InvalidateHeader(i);
			for (int i = 0; i < FixedColumns.Count; i++)
				this.InvalidateHeader(i);
		}
		#endregion

		#region horizontal positioning

		/// <summary>
		/// Frozen columns count as fully shown when visible and not cut; scrollable ones must also
		/// lie in the visible range, and a lone visible column always counts.
		/// </summary>
		private bool IsColumnFullyVisible(int col)
		{
			if ( col < FixedColumns.Count )
			{
				if ( !DisplayColumns2[col].Visible ) return false;
				if ( this.IsColumnPartiallyVisible(col) ) return false;
				return true;
			}

			if ( col < this.GetFirstVisibleColumn() || col > this.GetLastVisibleColumn() ) return false;

			if ( !DisplayColumns2[col].Visible ) return false;

			if ( this.GetFirstVisibleColumn() == this.GetLastVisibleColumn() ) return true;

			if ( this.IsColumnPartiallyVisible(col) ) return false;

			this.GetLastVisibleColumn();
			return true;
		}

		/// <summary>
		/// Pixels by which the column's right edge, divider included, passes the right of the data
		/// area; for example data 20 to 420, OffsetX 350, width 100, divider 1 and ScrollLeft 0
		/// give 51, and a negative result means a gap.
		/// </summary>
		internal int GetOverhang(int col)
		{
			if ( col < 0 ) return 0;

			C1DisplayColumn c1d = DisplayColumns2[col];
			if ( c1d == null ) return 0;

			return DataArea.Left + c1d.OffsetX + c1d.Width + c1d.ColumnDivider.Thickness - ScrollLeft - DataArea.Right;
		}

		/// <summary>
		/// Scrolls right by the overhang so the column's right edge meets the data area's right
		/// edge; if that would give 0 or less, scrolls to 0 instead.
		/// </summary>
		internal void ScrollToColumnRightEdge(int col)
		{
			if ( ScrollLeft + this.GetOverhang(col) > 0 )
			{
				this.SetScrollLeft(ScrollLeft + this.GetOverhang(col));
				this.SetHorizontalBarValue(ScrollLeft);
				return;
			}
			this.SetScrollLeft(0);
			this.SetHorizontalBarValue(0);
		}

		/// <summary>
		/// Frozen columns never scroll. The last visible column is aligned to the right edge only
		/// while the host is not inside BeginUpdate/EndUpdate.
		/// </summary>
		internal void EnsureColumnVisible(int col)
		{
			// Frozen columns never need scrolling, so after the visibility check they return here.
			if ( this.IsColumnFullyVisible(col) ) return;

			if ( col < FixedColumns.Count ) return;

			if ( col < this.GetFirstVisibleColumn() )
			{
				this.ScrollToColumn(col);
				return;
			}

			if ( col == this.GetLastVisibleColumn() )
			{
				// During a host BeginUpdate/EndUpdate batch the right-edge alignment is skipped.
				if ( !Host.IsUpdating )
				{
					this.ScrollToColumnRightEdge(this.GetLastVisibleColumn());
				}
			}
			else
			{
				this.ScrollToColumn(col);
			}
		}

		/// <summary>
		/// Moves to the next visible column at or after col, scrolls it into view and makes it
		/// current; nothing happens when no such column exists or it is already current and fully
		/// shown.
		/// </summary>
		internal void SetCurrentColumn(int col)
		{
			col = this.GetNextVisibleColumn(col);
			if ( col < 0 ) return;

			if ( CurrentColumn == col && !this.IsColumnPartiallyVisible(col) ) return;

			this.EnsureColumnVisible(col);
			setCurrentCell(CurrentRow, col);
		}

		/// <summary>
		/// True when the point hits the current cell; a hit on another cell also sets CurrentColumn
		/// to that column directly.
		/// </summary>
		private bool IsClickOnCurrentCell(Point pos)
		{
			int row, col;
			if ( this.HitTest(pos, out row, out col) )
			{
				if ( row == CurrentRow && col == CurrentColumn )
					return true;
				CurrentColumn = col;
			}
			return false;
		}
		#endregion

		#region Resizing

		/// <summary>
		/// Draws a reversible horizontal line at the point's height from the pane's left edge to
		/// the data area's right edge; drawing the same line again erases it, so LastMousePoint
		/// keeps where it is.
		/// </summary>
		internal void DrawColumnGuide(Point v)
		{
			Point mx = v;
			mx.X = ClientBounds.Left;
			LastMousePoint = mx;

			Point mn = v;
			mn.X = DataArea.Right;

			mx = this.PointToScreenPoint(mx);
			mn = this.PointToScreenPoint(mn);

			ControlPaint.DrawReversibleLine(mx, mn, Color.Black);
		}

		internal void ReleaseCursorClip()
		{
			Cursor.Clip = savedCursorClip;
		}

		/// <summary>
		/// Confines the cursor to the selector column from 3 pixels below the resized row's top
		/// down to the data area bottom, so the row keeps at least 3 pixels.
		/// </summary>
		internal void ClipCursorToRows()
		{
			Rectangle r = getRecordSelectorRect(ResizingRow);
			r.Y += 3;
			r.Height = DataArea.Bottom - r.Top;
			r = this.RectToScreen(r);
			Cursor.Clip = r;
		}

		/// <summary>
		/// Starts a row resize unless the sizing mode is the zero value: saves the cursor clip,
		/// confines the cursor and draws the first guide line.
		/// </summary>
		private void BeginRowResize(Point pos)
		{
			if ( this.GetRowSizingMode() == 0 ) return;

			savedCursorClip = Cursor.Clip;
			LastMousePoint = pos;
			DragState = global::DragMode.RowResize;
			this.ClipCursorToRows();
			this.DrawColumnGuide(LastMousePoint);
		}

		/// <summary>
		/// Erases the previous guide line and draws the new one.
		/// </summary>
		internal void UpdateRowResize(Point pos)
		{
			this.DrawColumnGuide(LastMousePoint);
			this.DrawColumnGuide(pos);
		}

		internal virtual RowSizingEnum GetRowSizingMode()
		{
			return RowSizing;
		}

		/// <summary>
		/// The host stores the height without the grid line, so the line thickness is taken off
		/// here.
		/// </summary>
		internal virtual void SetRowHeight(int height)
		{
			Host.RowHeight = height - GridLineSettings.Thickness;
		}

		/// <summary>
		/// Ends a row resize: erases the guide, turns the guide position into a height for all rows
		/// or one row, and undoes it if the RowResize event is cancelled.
		/// </summary>
		internal void EndRowResize()
		{
			this.EndDrag();

			Rectangle r = getRecordSelectorRect(ResizingRow);
			// New height measured from the row's top; a guide 24 pixels below it gives 24, stored
			// as 23 with a 1-pixel grid line.
			int height = LastMousePoint.Y - r.Top;
			int oldHeight = 0;

			switch (this.GetRowSizingMode())
			{
				case RowSizingEnum.AllRows:
					oldHeight = DefaultRowHeight;
					this.SetRowHeight(height);
					break;
				case RowSizingEnum.IndividualRows:
					oldHeight = Rows[ResizingRow].Height;
					Rows[ResizingRow].Height = height - GridLineSettings.Thickness;
					break;
			}

			CancelEventArgs args = new CancelEventArgs();
			Host.RaiseRowResize(args);
			if ( args.Cancel )
			{
				switch (this.GetRowSizingMode())
				{
					case RowSizingEnum.AllRows:
						Host.RowHeight = oldHeight;
						break;
					case RowSizingEnum.IndividualRows:
						Rows[ResizingRow].Height = oldHeight;
						break;
				}
			}
			else
			{
				if ( this.GetRowSizingMode() == RowSizingEnum.AllRows && RowSizeChanged )
				{
					// After an all-rows resize, individual heights are cleared to -1 so every row
					// uses the new default.
					foreach (global::SplitItemState item in Rows)
						item.Height = -1;
				}

				if ( this.GetRowSizingMode() == RowSizingEnum.AllRows )
				{
					// An all-rows change affects every pane, so all splits are refreshed and the
					// bottom row realigned.
					Host.Layout.RefreshSplits();
					adjustBottomRow();
				}
				else
				{
					this.RecalculateLayout();
				}
				this.InvalidateHost();
			}

			RowSizeChanged = false;
		}

		/// <summary>
		/// Shows a fresh copy of the insert image at pos and repaints the hot header so its hover
		/// look goes away while the marker exists.
		/// </summary>
		internal void ShowColumnMoveMarker(int offset, Point pos)
		{
			Bitmap bitmap = new Bitmap((Bitmap)Host.ImageTable[global::ImageKeys.InsertBottom]);
			InsertMarker = new global::PlainScreenImageOverlay(bitmap, pos);

			if ( hotHeader != -1 )
			{
				using ( Graphics g = Host.CreateGraphics() )
				{
					this.DrawHeaderCell(g, hotHeader, HeaderArea);
				}
			}
		}

		/// <summary>
		/// Draws a reversible vertical line at the point's X from the pane top to the data area
		/// bottom.
		/// </summary>
		internal void DrawMoveLine(Point v)
		{
			Point mx = v;
			mx.Y = ClientRect.Top;
			LastMousePoint = mx;

			Point mn = v;
			mn.Y = DataArea.Bottom;

			mx = this.PointToScreenPoint(mx);
			mn = this.PointToScreenPoint(mn);

			ControlPaint.DrawReversibleLine(mx, mn, Color.Black);
		}

		/// <summary>
		/// Confines the cursor to the header band: from the column's left for 2000 pixels in
		/// left-to-right, or from the host's left up to the column's right in right-to-left.
		/// </summary>
		internal void ClipCursorToColumn()
		{
			Rectangle oj = this.GetHeaderRect(ResizingColumn);

			int currw = oj.Right;
			if ( Host.RightToLeft == RightToLeft.Yes)
			{
				oj.X = 0;
				oj = this.RectToScreen(oj);
				oj.Width = currw;
			}
			else
			{
				oj = this.RectToScreen(oj);
				oj.Width = 2000;
			}

			Cursor.Clip = oj;
		}

		/// <summary>
		/// Marks a column resize as pending and captures the view; it becomes a real resize once
		/// the mouse moves more than 3 pixels.
		/// </summary>
		private void BeginColumnResize(Point pos)
		{
			DragState = global::DragMode.ColumnResizePending;
			LastMousePoint = pos;
			this.CaptureView();
			ColumnResizePending = true;
		}

		private void UpdateColumnResize(Point pos)
		{
			// During a resize each move erases the old vertical line and draws the new one.
			if ( DragState == global::DragMode.ColumnResize )
			{
				this.DrawMoveLine(LastMousePoint);
				this.DrawMoveLine(pos);
				return;
			}

			// start resizing once the mouse moved far enough
			if ( Math.Abs(pos.X - LastMousePoint.X) > 3 || Math.Abs(pos.Y - LastMousePoint.Y) > 3 )
			{
				DragState = global::DragMode.ColumnResize;
				// The cursor clip is saved before ClipCursorToColumn replaces it.
				savedCursorClip = Cursor.Clip;
				LastMousePoint = pos;
				DragState = global::DragMode.ColumnResize;
				this.ClipCursorToColumn();
				this.DrawMoveLine(LastMousePoint);
			}
		}

		internal virtual void ResetDragState()
		{
			DragState = global::DragMode.None;
			this.ReleaseView();
		}

		/// <summary>
		/// Releases capture and cursor clip, then erases the last reversible line; the drag state
		/// is cleared only for column and row resizes.
		/// </summary>
		internal void EndDrag()
		{
			this.ReleaseView();
			this.ReleaseCursorClip();

			if ( DragState == global::DragMode.ColumnResize )
			{
				this.DrawMoveLine(LastMousePoint);
				ResetDragState();
			}
			if ( DragState == global::DragMode.RowResize )
			{
				this.DrawColumnGuide(LastMousePoint);
				this.ResetCursor();
				ResetDragState();
			}
		}

		/// <summary>
		/// Finishes a column resize: erases the line, turns the release position into a width or
		/// hides the column, lets ColResize cancel, then re-lays out and refreshes caches, ratios
		/// and frozen widths.
		/// </summary>
		protected virtual void endHorizontalResizing()
		{
			this.EndDrag();

			Rectangle ew;
			C1DisplayColumn c1d = DisplayColumns2[ResizingColumn];

			// A hidden column being revealed is measured against the header of an earlier visible
			// column, or a 1-pixel rectangle at the data area's left when there is none.
			if ( !c1d.Visible )
			{
				int prev = this.GetPrevVisibleColumn(ResizingColumn - 1);
				if ( prev < 0 )
				{
					ew = DataArea;
					ew.Width = 1;
				}
				else
				{
					ew = this.GetHeaderRect(this.GetPrevVisibleColumn(prev));
				}
			}
			else
			{
				ew = this.GetHeaderRect(ResizingColumn);
			}

			// Example: a header starting at 200 and a release at 260 give 60.
			int d3 = LastMousePoint.X - ew.Left;

			// the hidden column is measured from the right of the previous one
			if ( !c1d.Visible )
				d3 = LastMousePoint.X - ew.Right;

			// In right-to-left the width runs the other way, from the header's right edge.
			if ( Host.RightToLeft == RightToLeft.Yes )
				d3 = ew.Width - d3;

			bool wasVisible = c1d.Visible;
			int oldWidth = c1d.Width;

			// A width of 0 or less hides the column instead.
			if ( d3 <= 0 )
			{
				c1d.Visible = false;
			}
			else
			{
				c1d.Visible = true;
				c1d.Width = d3;
			}

			ColResizeEventArgs args = new ColResizeEventArgs(ResizingColumn);
			Host.RaiseColResize(args);
			if ( args.Cancel )
			{
				c1d.Width = oldWidth;
				c1d.Visible = wasVisible;
				return;
			}

			this.RecalculateLayout();
			this.InvalidateHost();
			FirstColumnCache = LastColumnCache = -1;
			this.UpdateSizeRatios();
			this.ComputeFixedColumnsWidth();
		}

		/// <summary>
		/// Sets the cursor for a header point: a reveal cursor 3 to 6 pixels past the edge next to
		/// a hidden sizable neighbour, a size cursor within 3 pixels of a sizable column's edge,
		/// and a column-select cursor elsewhere in the header; returns true when a cursor was set.
		/// </summary>
		internal bool CheckColumnResizeHit(int col, Point pos)
		{
			C1DisplayColumn c1d = DisplayColumns2[col];
			if ( c1d != null && c1d.Visible )
			{
				Rectangle r = this.GetHeaderRect(col);
				Rectangle selector = getRecordSelectorRect(-1);
				// The header check box in the selector corner takes the point first.
				if ( Host.ShowHeaderCheckBox && !c1d.ButtonHeader && selector.Contains(pos) && r.Contains(pos) )
					return false;

				Rectangle hidden = r;
				int next = col;
				// For the first visible column that is not column 0, the neighbour checked is the
				// hidden column before it, using a 1-pixel rectangle at the header's left.
				if ( col == this.GetNextVisibleColumn(0) && col != 0 )
				{
					next = col - 1;
					hidden.Width = 1;
				}
				else if ( next != ColumnCount - 1 )
				{
					next++;
				}

				C1DisplayColumn nextColumn = DisplayColumns2[next];
				if ( next != col && !nextColumn.Visible && nextColumn.AllowSizing && pos.Y >= hidden.Top && pos.Y <= hidden.Bottom && pos.X - hidden.Right >= 3 && pos.X - hidden.Right <= 6 )
				{
					this.SetCursor((Cursor)Frame.CursorCache[global::ImageKeys.ColSizeHorz]);
					ResizingColumn = next;
					return true;
				}

				if ( c1d.AllowSizing && pos.Y >= r.Top && pos.Y <= r.Bottom )
				{
					// The sizing edge is the right edge, or the left edge in right-to-left.
					if ( Host.RightToLeft == RightToLeft.Yes ? Math.Abs(pos.X - r.Left) < 3 : Math.Abs(pos.X - r.Right) < 3 )
					{
						this.SetCursor(Cursors.SizeWE);
						ResizingColumn = col;
						return true;
					}
				}

				if ( !c1d.ButtonHeader && AllowColumnResize && r.Contains(pos) )
				{
					this.SetCursor((Cursor)Frame.CursorCache[global::ImageKeys.ColSelect]);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// On a plain mouse move, sets the cursor for header edges, record selector borders or
		/// normal, and records which column or row would be resized.
		/// </summary>
		internal void UpdateCursorForHeader(Point pos)
		{
			int cols = VisibleColumnCount;

			if ( ShowColumnHeaders )
			{
				if ( cols > 0 )
				{
					if ( FixedColumns.Count > 0 )
					{
						for (int i = 0; i < FixedColumns.Count; i ++)
							if ( this.CheckColumnResizeHit(i, pos) ) return;
					}

					for (int i = this.GetFirstVisibleColumn(); i <= this.GetLastVisibleColumn(); i ++)
						if ( this.CheckColumnResizeHit(i, pos) ) return;
				}
				else
				{
					// With no visible columns, the last hidden sizable column can be revealed from
					// 3 to 6 pixels past the header's left edge.
					int actualcols = ColumnCount;
					if ( actualcols > 0 )
					{
						Rectangle r = HeaderArea;
						if ( pos.Y >= r.Top && pos.Y <= r.Bottom )
						{
							for (int i = actualcols - 1; i >= 0; i--)
							{
								C1DisplayColumn dc = DisplayColumns2[i];
								if ( !dc.Visible && dc.AllowSizing && pos.X - r.Left >= 3 && pos.X - r.Left <= 6 )
								{
									this.SetCursor((Cursor)Frame.CursorCache[global::ImageKeys.ColSizeHorz]);
									ResizingColumn = i;
									return;
								}
							}
						}
					}
				}
			}

			if ( ShowRecordSelector && cols > 0 )
			{
				for (int i = this.GetTopRow(); i <= this.GetBottomRow(); i++)
				{
					Rectangle r = getRecordSelectorRect(i);
					// Within 3 pixels of a selector's bottom edge shows the vertical size cursor
					// and remembers that row.
					if ( this.GetRowSizingMode() != 0 && pos.X >= r.Left && pos.X <= r.Right && Math.Abs(pos.Y - r.Bottom) < 3 )
					{
						this.SetCursor(Cursors.SizeNS);
						ResizingRow = i;
						return;
					}
					if ( AllowRowResize && r.Contains(pos) )
					{
						this.SetCursor(Cursors.Default);
						return;
					}
				}
			}

			// Nothing matched: the resize targets are cleared and the cursor restored.
			ResizingColumn = -1;
			ResizingRow = -1;
			this.ResetCursor();
		}

		/// <summary>
		/// Header column under the point, frozen columns first; -1 when headers are hidden, the
		/// point is on the header check box, or no header matches.
		/// </summary>
		internal int GetHeaderColumnAt(Point p)
		{
			if ( ShowColumnHeaders )
			{
				if ( Host.ShowHeaderCheckBox )
				{
					Rectangle r = getRecordSelectorRect(-1);
					if ( r.Contains(p) ) return -1;
				}

				for (int i = 0; i < FixedColumns.Count; i++)
				{
					C1DisplayColumn c = DisplayColumns2[i];
					if ( c != null && c.Visible )
					{
						Rectangle rcCol = this.GetHeaderRect(i);
						if ( rcCol.Contains(p) )
							return i;
					}
				}

				for (int index = this.GetFirstVisibleColumn(); index <= this.GetLastVisibleColumn(); index++)
				{
					C1DisplayColumn c = DisplayColumns2[index];
					if ( c != null && c.Visible )
					{
						if ( this.GetHeaderRect(index).Contains(p) )
							return index;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Footer column under the point, frozen columns first; -1 when footers are hidden or none
		/// matches.
		/// </summary>
		internal int GetFooterColumnAt(Point p)
		{
			if ( ShowColumnFooters )
			{
				for (int i = 0; i < FixedColumns.Count; i++)
				{
					C1DisplayColumn c = DisplayColumns2[i];
					if ( c != null && c.Visible )
					{
						Rectangle rcCol = getColumnFooterRect(i);
						if ( rcCol.Contains(p) )
							return i;
					}
				}

				for (int index = this.GetFirstVisibleColumn(); index <= this.GetLastVisibleColumn(); index++)
				{
					C1DisplayColumn c = DisplayColumns2[index];
					if ( c != null && c.Visible )
					{
						if ( getColumnFooterRect(index).Contains(p) )
							return index;
					}
				}
			}
			return -1;
		}
		#endregion

		#region MoveColumns

		/// <summary>
		/// Prepares a column move when moves are allowed: captures the view and marks the move
		/// pending until the mouse leaves a 3 by 3 square around the press point.
		/// </summary>
		protected virtual void beginMoveColumn(Point p, int col)
		{
			if ( !AllowColumnMove ) return;

			this.CaptureView();
			MoveFromColumn = MoveToColumn = col;
			LastMousePoint = p;
			DragState = global::DragMode.ColumnMovePending;
			DragBounds = new Rectangle(p.X, p.Y, 1, 1);
			// Rectangle(x, y, 1, 1) inflated by 1 becomes (x - 1, y - 1, 3, 3).
			DragBounds.Inflate(1, 1);
		}

		private void OnCellMouseDown(Point p, int row, int col)
		{
		}

		/// <summary>
		/// Drives cell selection drags; each extension is wrapped in SaveSelectionState and
		/// RestoreSelectionState so a SelChange handler can cancel it.
		/// </summary>
		private void UpdateSelectionDrag(Point p)
		{
			int row, col;
			switch (DragState)
			{
				case global::DragMode.SelectPending:
					if ( !DragBounds.Contains(p) && this.HitTest(p, out row, out col) )
					{
						this.SaveSelectionState();
						DragState = global::DragMode.CellSelecting;
						Host.Navigator.ExtendSelection(this, row, col);
						// A cancelled first extension drops the drag before capture is taken.
						if ( this.RestoreSelectionState() )
						{
							DragState = global::DragMode.None;
							return;
						}
						this.CaptureView();
					}
					break;

				case global::DragMode.CellSelecting:
					// Leaving the pane starts the auto-scroll timer instead of extending directly.
					if ( !ClientRect.Contains(p) )
					{
						ScrollTimer.Start();
						return;
					}
					ScrollTimer.Stop();
					if ( this.HitTest(p, out row, out col) )
					{
						this.SaveSelectionState();
						Host.Navigator.ExtendSelection(this, row, col);
						this.RestoreSelectionState();
					}
					break;
			}
		}

		private void EndSelectionDrag()
		{
			ScrollTimer.Stop();
			this.ReleaseView();
			DragState = global::DragMode.None;
		}

		/// <summary>
		/// The marker goes on the left side of the target when the target is before the source.
		/// </summary>
		protected virtual bool isLeftInsert(int col, Point p)
		{
			return col < MoveFromColumn;
		}

		/// <summary>
		/// Places the insert marker at the bottom-left or bottom-right corner of the target header
		/// in screen coordinates, creating it on first use.
		/// </summary>
		protected virtual void drawColMoveIndicator(int col, Point p)
		{
			bool left = isLeftInsert(col, p);
			Rectangle r = this.GetHeaderRect(col);
			Point pt;
			if ( left )
				pt = new Point(r.Left, r.Bottom);
			else
				pt = new Point(r.Right, r.Bottom);

			pt = this.PointToScreenPoint(pt);
			if ( InsertMarker == null )
			{
				this.ShowColumnMoveMarker(r.Height / 2, pt);
				return;
			}
			InsertMarker.MoveTo(pt);
		}

		/// <summary>
		/// Records the drop target for a column that is fully shown; over its own column a move is
		/// recorded without a marker.
		/// </summary>
		protected virtual void displayInsertionPoint(int col, Point p)
		{
			if ( col >= 0 && !this.IsColumnPartiallyVisible(col) )
			{
				if ( col == MoveFromColumn )
				{
					MoveToColumn = col;
					return;
				}
				MoveToColumn = col;
				drawColMoveIndicator(col, p);
			}
		}

		internal void HideDragImage()
		{
			DragImage.Hide();
			if ( InsertMarker != null )
				InsertMarker.Hide();
		}

		/// <summary>
		/// Hides the overlays, scrolls to the column, repaints at once and shows the drag image
		/// again.
		/// </summary>
		private void ScrollWhileDragging(int col)
		{
			if ( InsertMarker != null )
				InsertMarker.Hide();
			DragImage.Hide();
			this.ScrollToColumn(col);
			this.InvalidateHost();
			this.UpdateHost();
			DragImage.Show();
		}

		internal void StartDrag(global::DragMode mode)
		{
			DragState = mode;
			if ( ScrollTimer != null )
				ScrollTimer.Start();
		}

		internal void StopDrag()
		{
			if ( ScrollTimer != null )
				ScrollTimer.Stop();
			DragState = global::DragMode.None;
		}

		/// <summary>
		/// Runs one auto-scroll step on the UI thread according to the drag mode and where the
		/// pointer is outside the pane, restarting the timer so steps repeat while the pointer
		/// stays out.
		/// </summary>
		private void OnScrollTimerTick()
		{
			// Scrolling stays true during the step so a column-move mouse move arriving meanwhile
			// is ignored.
			Scrolling = true;
			Point pt = Control.MousePosition;
			pt = this.PointToClientPoint(pt);

			switch (DragState)
			{
				case global::DragMode.ColumnMove:
				{
					int direction = 0;
					// Left and right are swapped in right-to-left.
					if ( pt.X < ClientBounds.Left )
						direction = Host.RightToLeft == RightToLeft.Yes ? 1 : -1;
					else if ( pt.X > ClientBounds.Right )
						direction = Host.RightToLeft == RightToLeft.Yes ? -1 : 1;

					if ( direction == -1 )
					{
						int first = this.GetFirstVisibleColumn();
						// Scrolls left only if the first shown column is cut or is not the first
						// visible column.
						if ( this.IsColumnPartiallyVisible(first) || first != this.GetNextVisibleColumn(0) )
						{
							this.HideDragImage();
							ScrollEventArgs args = new ScrollEventArgs(ScrollEventType.SmallDecrement, 0);
							this.OnHorizontalScroll(args);
							this.InvalidateHost();
							this.UpdateHost();
							displayInsertionPoint(this.GetFirstVisibleColumn(), pt);
							DragImage.Show();
						}
						ScrollTimer.Start();
					}
					else if ( direction == 1 )
					{
						int last = this.GetLastVisibleColumn();
						// Scrolls right only if the last shown column is cut or is not the last
						// visible column.
						if ( this.IsColumnPartiallyVisible(last) || last != this.GetPrevVisibleColumn(ColumnCount - 1) )
						{
							this.HideDragImage();
							ScrollEventArgs args = new ScrollEventArgs(ScrollEventType.SmallIncrement, 0);
							this.OnHorizontalScroll(args);
							this.InvalidateHost();
							this.UpdateHost();
							displayInsertionPoint(this.GetLastVisibleColumn(), pt);
							DragImage.Show();
						}
						ScrollTimer.Start();
					}
					break;
				}

				case global::DragMode.CellSelecting:
					if ( pt.X < ClientBounds.Left )
					{
						ScrollEventArgs args = new ScrollEventArgs(ScrollEventType.SmallDecrement, 0);
						this.OnHorizontalScroll(args);
						this.SaveSelectionState();
						// Cell selection extends to the column or row that just scrolled in.
						Host.Navigator.ExtendColumnSelection(this, this.GetFirstVisibleColumn());
						this.RestoreSelectionState();
						ScrollTimer.Start();
					}
					else if ( pt.X > ClientBounds.Right )
					{
						ScrollEventArgs args = new ScrollEventArgs(ScrollEventType.SmallIncrement, 0);
						this.OnHorizontalScroll(args);
						this.SaveSelectionState();
						Host.Navigator.ExtendColumnSelection(this, this.GetLastVisibleColumn());
						this.RestoreSelectionState();
						ScrollTimer.Start();
					}

					if ( pt.Y < ClientBounds.Top )
					{
						ScrollEventArgs args = new ScrollEventArgs(ScrollEventType.SmallDecrement, 0);
						this.OnVerticalScroll(args);
						this.SaveSelectionState();
						Host.Navigator.ExtendRowSelection(this, this.GetTopRow());
						this.RestoreSelectionState();
						ScrollTimer.Start();
					}
					else if ( pt.Y > ClientBounds.Bottom )
					{
						ScrollEventArgs args = new ScrollEventArgs(ScrollEventType.SmallIncrement, 0);
						this.OnVerticalScroll(args);
						this.SaveSelectionState();
						Host.Navigator.ExtendRowSelection(this, this.GetBottomRow());
						this.RestoreSelectionState();
						ScrollTimer.Start();
					}
					break;

				case global::DragMode.RowSelecting:
					if ( pt.Y < ClientBounds.Top )
					{
						ScrollEventArgs args = new ScrollEventArgs(ScrollEventType.SmallDecrement, 0);
						this.OnVerticalScroll(args);
						// Row selection drags scroll, and the selection snapshot is taken and
						// checked without a change in between.
						this.SaveSelectionState();
						this.RestoreSelectionState();
						ScrollTimer.Start();
					}
					else if ( pt.Y > ClientBounds.Bottom )
					{
						ScrollEventArgs args = new ScrollEventArgs(ScrollEventType.SmallIncrement, 0);
						this.OnVerticalScroll(args);
						this.SaveSelectionState();
						this.RestoreSelectionState();
						ScrollTimer.Start();
					}
					break;
			}

			Scrolling = false;
		}

		/// <summary>
		/// Runs on a thread-pool thread from System.Timers; stops the timer so one step runs per
		/// tick, skips hidden hosts, and marshals the step onto the UI thread because controls must
		/// be used from the thread that created them.
		/// </summary>
		private void OnScrollTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if ( ScrollTimer == null ) return;

			ScrollTimer.Stop();
			if ( !Host.Visible ) return;

			if ( Host.InvokeRequired )
			{
				InvokeHandler handler = new InvokeHandler(this.OnScrollTimerTick);
				Host.Invoke(handler);
				return;
			}
			this.OnScrollTimerTick();
		}

		private void ExtendSelectionTo(Point p)
		{
			int row, col;
			if ( this.HitTest(p, out row, out col) )
			{
				this.SaveSelectionState();
				Host.Navigator.ExtendSelection(this, row, col);
				this.RestoreSelectionState();
			}
		}

		internal bool IsOutsideHorizontally(Point p)
		{
			return p.X < ClientBounds.Left || p.X > ClientBounds.Right;
		}

		/// <summary>
		/// Advances a column move: a pending move becomes active once outside DragBounds, then each
		/// move updates the floating image and the drop marker or starts auto-scroll; returns true
		/// only when the drag starts.
		/// </summary>
		protected virtual bool continueMoveColumn(Point p)
		{
			bool changed = false;
			this.GetFirstVisibleColumn();

			global::DragMode state = DragState;
			if ( state != global::DragMode.ColumnMove )
			{
				if ( state == global::DragMode.ColumnMovePending && !DragBounds.Contains(p) )
				{
					DragState = global::DragMode.ColumnMove;
					LastMousePoint = p;
					Rectangle r = this.GetHeaderRect(MoveFromColumn);

					// paint the header to a bitmap that follows the mouse
					Bitmap bm = new Bitmap(r.Width, r.Height);
					Graphics gi = Graphics.FromImage(bm);

					C1DisplayColumn c1d = DisplayColumns2[MoveFromColumn];
					// The dragged header is painted into a bitmap that becomes the floating drag
					// image.
					c1d.HeadingStyle.DrawCellDefault(gi, new Rectangle(0, 0, r.Width, r.Height), c1d.dataColumnSource.Caption);

					DragImage = new global::ScreenImageOverlay(bm, this.PointToScreenPoint(p));

					// With a single visible column the cursor shows that no move is possible, and
					// endMoveColumn refuses the drop.
					if ( VisibleColumnCount == 1 )
						this.SetCursor(Cursors.No);
					else
						this.SetCursor((Cursor)Frame.CursorCache[global::ImageKeys.ColumnMove]);

					this.CaptureView();
					changed = true;
				}
			}
			else
			{
				if ( Scrolling ) return false;

				DragImage.MoveTo(this.PointToScreenPoint(p));
				int insertCol = -1;
				// Outside the pane the timer scrolls; inside it, the column under the pointer is
				// the drop target.
				if ( this.IsOutsideHorizontally(p) )
				{
					ScrollTimer.Start();
				}
				else
				{
					ScrollTimer.Stop();
					insertCol = pointInColWidth(p);

					this.HideDragImage();
					displayInsertionPoint(insertCol, p);
					DragImage.Show();
				}
			}

			return changed;
		}

		/// <summary>
		/// Stops auto-scroll, releases capture, drops the drag image at the point and closes the
		/// insert marker.
		/// </summary>
		private void FinishColumnDrag(Point p)
		{
			ScrollTimer.Stop();
			this.ReleaseView();
			DragImage.Release(this.PointToScreenPoint(p));
			if ( InsertMarker != null )
			{
				InsertMarker.Close();
				InsertMarker = null;
			}
			DragState = global::DragMode.None;
		}

		/// <summary>
		/// Completes a column move: refused with the No cursor or between frozen and scrollable
		/// ranges, cancellable through ColMove, otherwise the display column is moved and the
		/// columns re-laid out.
		/// </summary>
		protected virtual void endMoveColumn(Point p)
		{
			FinishColumnDrag(p);

			if ( Host.Cursor == Cursors.No )
			{
				return;
			}

			if ( MoveFromColumn != MoveToColumn )
			{
				if ( this.FixedColumns.Count > 0 )
				{
					// a frozen column and a scrollable column can't be swapped
					if ( MoveFromColumn < this.FixedColumns.Count && MoveToColumn >= this.FixedColumns.Count ) return;
					if ( MoveFromColumn >= this.FixedColumns.Count && MoveToColumn < this.FixedColumns.Count ) return;
				}

				ColumnMoved = true;

				ColMoveEventArgs args = new ColMoveEventArgs(MoveFromColumn, MoveToColumn);
				Host.RaiseColMove(args);
				if ( !args.Cancel )
				{
					int first = this.GetFirstVisibleColumn();
					bool og = false;
					if ( first == MoveFromColumn || first == MoveToColumn )
					{
						if ( this.FixedColumns.Count == 0 )
						{
							og = true;
						}
					}

					C1DisplayColumn c1d = DisplayColumns2[MoveFromColumn];
					// Remove then insert at the target index: A B C D moving 0 to 2 becomes B C A
					// D.
					DisplayColumns2.RemoveAt(MoveFromColumn);
					DisplayColumns2.Insert(MoveToColumn, c1d);

					this.LayoutColumns();
					this.InvalidateHost();

					// The left column changed when the moved column was first shown or became
					// first, without frozen columns.
					if ( og )
					{
						Host.RaiseLeftColChange(new SplitEventArgs(Host.Splits.IndexOf(this)));
					}
				}

				ColumnMoved = true;
			}
		}

		/// <summary>
		/// Releases a pressed header or footer button, repaints it and releases capture; returns
		/// true only when a button was pressed.
		/// </summary>
		internal bool ClearHeaderPress()
		{
			if ( PressedButton != 0 )
			{
				switch (PressedButton)
				{
					case global::PressedButtonKind.b:
						this.InvalidateHeader(PressedColumn);
						break;
					case global::PressedButtonKind.c:
						this.InvalidateFooter(PressedColumn);
						break;
				}

				PressedButton = global::PressedButtonKind.a;
				this.ReleaseView();
				PressedColumn = -1;
				return true;
			}

			return false;
		}
		#endregion

		#region misc

		// fits the column width to its caption and data
		internal void AutoSizeColumn(C1DisplayColumn dc)
		{
			int rows = this.RowCount;
			// The add-new row has no data, so it is left out of the measurement.
			if ( this.AllowAddNew ) rows--;

			Graphics g = Host.CreateGraphics();

			Style ss = this.GetHeadingStyle(dc);
			int header = 0;
			if ( ShowColumnHeaders )
				header = ss.GetTextWidth(g, dc.dataColumnSource.Caption);

			// Every data row is measured, so the cost grows with the row count; the width is the
			// widest of caption and texts with no padding added.
			for ( int i = 0; i < rows; i++)
			{
				string data = GetCellText(i, dc);
				int colisize = dc.Style.GetTextWidth(g, data);
				if ( colisize > header ) header = colisize;
			}

			g.Dispose();

			dc.Width = header;

			this.RecalculateLayout();
			this.InvalidateRect(this.ClientRect);

			// Frozen widths must follow when a frozen column changes width.
			if ( this.FixedColumns.Count > 0 ) this.ComputeFixedColumnsWidth();
		}

		protected internal virtual void displayCollectionClearedComplete(C1DisplayColumnCollection c)
		{
			this.RefreshLayoutAfterClear();
			this.InvalidateHost();
		}

		/// <summary>
		/// Editing needs visible columns, rows, editing enabled, a current column that does not
		/// have SuppressCellStyle set, and a bound list that allows editing (Host.AllowEdit).
		/// </summary>
		protected virtual bool canEdit()
		{
			if ( VisibleColumnCount == 0 || this.RowCount == 0 ) return false;
			if ( EditingDisabled ) return false;
			if ( DisplayColumns2[CurrentColumn].SuppressCellStyle ) return false;
			if ( Host.AllowEdit ) return true;
			return false;
		}
		#endregion

		#region keyboard navigation

		/// <summary>
		/// With Shift in extended multi-select mode, extends from the anchor (seeded with the
		/// current cell when empty) and returns true; any other case clears the selection with
		/// notification and returns false.
		/// </summary>
		internal bool ExtendSelection(int row, int col)
		{
			Keys modifiers = Control.ModifierKeys;
			if ( Host.SelectionMode == SelectionModeEnum.MultiExtended && (modifiers & Keys.Shift) != 0 )
			{
				this.SaveSelectionState();
				if ( Host.Navigator.IsEmpty )
					Host.Navigator.ExtendSelection(this, CurrentRow, CurrentColumn);
				Host.Navigator.ExtendSelection(this, row, col);
				this.RestoreSelectionState();
				return true;
			}

			this.ClearSelectionAndNotify();
			return false;
		}

		/// <summary>
		/// Runs MoveDown in evaluation mode to record the target, raises BeforeRowColChange, and
		/// moves only if it is not cancelled.
		/// </summary>
		internal virtual void HandleCancel()
		{
			Host.Formatter.Reset();
			if ( this.MoveDown(true) )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
				this.MoveDown(false);
			}
		}

		/// <summary>
		/// Moves one row down unless already at the last row; evaluation only records the target,
		/// the real move scrolls one row when the target is cut at the bottom or below it, then
		/// updates selection and current row.
		/// </summary>
		internal virtual bool MoveDown(bool eval)
		{
			if ( CurrentRow >= this.RowCount - 1 ) return false;

			int row = CurrentRow + 1;
			if ( eval )
			{
				Host.Formatter.Set(row, CurrentColumn, Host.Splits.IndexOf(this));
			}
			else
			{
				if ( row == this.GetBottomRow() && partialRow(row) )
					this.ScrollToRowIndex(this.GetTopRow() + 1);
				else if ( row > this.GetBottomRow() )
					this.ScrollToRowIndex(this.GetTopRow() + 1);

				this.ExtendSelection(row, CurrentColumn);
				this.SetCurrentRow(row);
			}
			return true;
		}

		protected virtual void keyUp()
		{
			Host.Formatter.Reset();
			if ( keyUp(true) )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
				keyUp(false);
			}
		}

		/// <summary>
		/// Same two-phase move one row up; false at row 0 or with no current row.
		/// </summary>
		protected virtual bool keyUp(bool eval)
		{
			if ( CurrentRow > 0 )
			{
				if ( eval )
				{
					Host.Formatter.Set(CurrentRow - 1, CurrentColumn, Host.Splits.IndexOf(this));
				}
				else
				{
					this.ExtendSelection(CurrentRow - 1, CurrentColumn);
					this.SetCurrentRow(CurrentRow - 1);
				}
				return true;
			}
			return false;
		}

		protected virtual void keyLeft()
		{
			Host.Formatter.Reset();
			if ( keyLeft('\0', true) )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
				keyLeft('\0', false);
			}
		}

		/// <summary>
		/// At the first column, the key moves to another pane, and under GridNavigation it wraps to
		/// the previous row. Tab skips the selection update.
		/// </summary>
		protected virtual bool keyLeft(char key, bool eval)
		{
			// Previous visible column before the current one; -1 means the move leaves this view.
			int col = this.GetPrevVisibleColumn(CurrentColumn - 1);
			if ( col < 0 )
			{
				if ( eval )
					Host.Formatter.Row = CurrentRow;

				View other = Host.Layout.PreviousView(this);
				if ( other == null )
				{
					// With no previous view, the move fails unless tab navigation wraps and a
					// previous row exists.
					if ( Host.TabAction != TabActionEnum.GridNavigation || CurrentRow == 0 )
						return false;
				}

				if ( other == null )
				{
					// Wrapping goes to the last selectable view on the previous row.
					other = Host.Layout.LastSelectableView();
					if ( other == null )
						return false;

					if ( eval )
						Host.Formatter.Row = CurrentRow - 1;
					else
						Host.TrySetCurrentRow(CurrentRow - 1);
				}

				if ( other != null )
				{
					if ( eval )
					{
						Host.Formatter.Split = Host.Splits.IndexOf(other);
						// The target is the last visible column of the other view.
						Host.Formatter.Col = other.GetPrevVisibleColumn(other.ColumnCount - 1);
					}
					else
					{
						Host.Layout.ChangeFocusedView(other);
						invalidateCurrentCell();
						other.SetCurrentColumn(other.GetPrevVisibleColumn(other.ColumnCount - 1));
						other.invalidateCurrentCell();
					}
					return true;
				}
			}

			if ( col >= 0 )
			{
				if ( eval )
				{
					Host.Formatter.Set(CurrentRow, col, Host.Splits.IndexOf(this));
				}
				else
				{
					// Tab moves do not change the selection.
					if ( key != '\t' )
						this.ExtendSelection(CurrentRow, col);
					this.SetCurrentColumn(col);
				}
				return true;
			}
			return false;
		}

		protected virtual void keyRight()
		{
			Host.Formatter.Reset();
			if ( keyRight(true) )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
				keyRight(false);
			}
		}

		/// <summary>
		/// Moves to the next visible column: beyond the shown range it also scrolls, with no column
		/// it goes to the next view or wraps to the next row, and otherwise it moves within this
		/// view.
		/// </summary>
		protected virtual bool keyRight(bool eval)
		{
			int col = this.GetNextVisibleColumn(CurrentColumn + 1);
			if ( col > this.GetLastVisibleColumn() )
			{
				// Scrolling happens only in the apply phase; the move below still runs because col
				// is valid.
				if ( !eval )
				{
					if ( this.GetLastVisibleColumn() == this.GetPrevVisibleColumn(ColumnCount - 1) )
						this.ScrollToColumnRightEdge(this.GetLastVisibleColumn());
					else
						this.ScrollToColumn(this.GetNextVisibleColumn(this.GetFirstVisibleColumn() + 1));
				}
			}
			else if ( col < 0 )
			{
				if ( eval )
					Host.Formatter.Row = CurrentRow;

				View other = Host.Layout.NextView(this);
				if ( other == null )
				{
					if ( Host.TabAction != TabActionEnum.GridNavigation || CurrentRow == this.RowCount - 1 )
						return false;
				}

				if ( other == null )
				{
					other = Host.Layout.FirstSelectableView();
					if ( other == null )
						return false;

					if ( eval )
						Host.Formatter.Row = CurrentRow + 1;
					else
						Host.TrySetCurrentRow(CurrentRow + 1);
				}

				if ( other != null )
				{
					if ( eval )
					{
						Host.Formatter.Split = Host.Splits.IndexOf(other);
						Host.Formatter.Col = other.GetNextVisibleColumn(0);
					}
					else
					{
						Host.Layout.ChangeFocusedView(other);
						invalidateCurrentCell();
						other.SetCurrentColumn(other.GetNextVisibleColumn(0));
						other.invalidateCurrentCell();
					}
					return true;
				}
			}

			if ( col >= 0 )
			{
				if ( eval )
				{
					Host.Formatter.Set(CurrentRow, col, Host.Splits.IndexOf(this));
				}
				else
				{
					this.ExtendSelection(CurrentRow, col);
					this.SetCurrentColumn(col);
				}
				return true;
			}
			return false;
		}

		protected virtual void keyPgDown()
		{
			Host.Formatter.Reset();
			if ( keyPgDown(true) )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
				keyPgDown(false);
			}
		}

		/// <summary>
		/// Page down targets the last fully shown row; when the current row is already there, the
		/// view first scrolls that row up and takes the new last fully shown row.
		/// </summary>
		protected virtual bool keyPgDown(bool eval)
		{
			if ( CurrentRow >= this.RowCount - 1 ) return false;

			int row = this.GetBottomRow();
			if ( partialRow(row) )
				row--;

			if ( CurrentRow == row )
			{
				this.ScrollToRowIndex(row);
				row = this.GetBottomRow();
				if ( partialRow(row) )
					row--;
			}

			if ( eval )
			{
				Host.Formatter.Set(row, CurrentColumn, Host.Splits.IndexOf(this));
			}
			else
			{
				this.ExtendSelection(row, CurrentColumn);
				this.SetCurrentRow(row);
			}
			return true;
		}

		protected virtual void keyPgUp()
		{
			Host.Formatter.Reset();
			if ( keyPgUp(true) )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
				keyPgUp(false);
			}
		}

		/// <summary>
		/// Page up targets the top row; when the current row is already the top, it is aligned to
		/// the bottom to show the previous page, and a cut top row is skipped.
		/// </summary>
		protected virtual bool keyPgUp(bool eval)
		{
			if ( CurrentRow <= 0 ) return false;

			int row = this.GetTopRow();
			if ( CurrentRow == row )
			{
				adjustBottomRow(row);
				row = this.GetTopRow();
				if ( partialRow(row) && row != 0 )
					this.ScrollToRowIndex(row = row + 1);
			}

			if ( eval )
			{
				Host.Formatter.Set(row, CurrentColumn, Host.Splits.IndexOf(this));
			}
			else
			{
				this.ExtendSelection(row, CurrentColumn);
				this.SetCurrentRow(row);
			}
			return true;
		}

		protected virtual void keyHome()
		{
			Host.Formatter.Reset();
			if ( keyHome(true) )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
				keyHome(false);
			}
		}

		/// <summary>
		/// Home and End target the first and last visible columns, and report false when that
		/// column is already current.
		/// </summary>
		protected virtual bool keyHome(bool eval)
		{
			int col = this.GetNextVisibleColumn(0);
			if ( col != CurrentColumn )
			{
				if ( eval )
					Host.Formatter.Set(CurrentRow, col, Host.Splits.IndexOf(this));
				else
					this.SetCurrentColumn(col);
				return true;
			}
			return false;
		}

		protected virtual void keyEnd()
		{
			Host.Formatter.Reset();
			if ( keyEnd(true) )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
				keyEnd(false);
			}
		}

		protected virtual bool keyEnd(bool eval)
		{
			int col = this.GetPrevVisibleColumn(ColumnCount - 1);
			if ( col != CurrentColumn )
			{
				if ( eval )
					Host.Formatter.Set(CurrentRow, col, Host.Splits.IndexOf(this));
				else
					this.SetCurrentColumn(col);
				return true;
			}
			return false;
		}
		#endregion

		#region columns and rows

		internal C1DisplayColumn CreateDisplayColumn(C1DataColumn dc)
		{
			return new C1DisplayColumn(this, dc);
		}

		// wires up the display columns with the data columns
		internal virtual void RebuildColumns(C1DataColumnCollection dc)
		{
			// Rebuilding stops RecalculateLayout from running while the columns are replaced.
			Rebuilding = true;
			foreach (C1DisplayColumn c in DisplayColumns2) c.Dispose();
			DisplayColumns2.Clear();

			if (dc != null)
			{
				for (int i = 0; i < dc.Count; i ++)
				{
					C1DataColumn c1d = dc[i];

					// only top-level columns
					if (c1d.Level == 0 )
					{
						// Each top-level data column gets a visible display column in the same
						// order.
						C1DisplayColumn c1dis = CreateDisplayColumn(c1d);
						c1dis.Visible = true;
						DisplayColumns2.AddColumn(c1dis);
					}
				}
			}

			// Scroll position, column caches and current column start over for the new columns.
			ScrollLeft = 0;
			FirstColumnCache = LastColumnCache = -1;
			CurrentColumn = 0;
			Rebuilding = false;
		}

		/// <summary>
		/// Inserts a row state at newrow, re-lays out and repaints.
		/// </summary>
		internal void InsertRow(int newrow)
		{
			global::SplitItemState sheetr = new global::SplitItemState();
			Rows.Insert(newrow, sheetr);
			// When this makes Rows hold a single entry while rows are selected, the layout is told
			// index 0 was removed and SelectionChanged is raised.
			if (Rows.Count == 1 && Host.SelectedRows.Count > 0 )
			{
				Host.Layout.NotifyItemRemoved(0);
				Host.OnSelectionChanged(EventArgs.Empty);
			}

			RecalculateLayout();
			InvalidateHost();
		}

		/// <summary>
		/// Removes a row state when it exists, re-lays out, and pulls the last row down to the
		/// bottom when the view is scrolled to the end.
		/// </summary>
		internal void RemoveRow(int row)
		{
			int count = Rows.Count;
			if ( row < count )
			{
				Rows.RemoveAt(row);
				if ( count == 1 ) TopRowCache = -1;
			}

			RecalculateLayout();
			if ( GetTopRow() != 0 && GetBottomRow() == RowCount - 1 ) this.adjustBottomRow();
			InvalidateHost();
		}

		/// <summary>
		/// Rebuilds row states: count entries, plus one for the add-new row when allowed, with
		/// scroll and current row reset; for count 0 or less the cleared collection is reused.
		/// </summary>
		internal virtual void ResetRows(int count)
		{
			if ( Rows != null ) Rows.Clear();

			if ( count > 0 )
			{
				Rows = new global::SplitStateCollection();
				for (int i = 0; i < count; i ++)
				{
					global::SplitItemState sheetrow = new global::SplitItemState();
					Rows.Add(sheetrow);
				}
			}

			if ( this.AllowAddNew )
			{
				global::SplitItemState sheetr = new global::SplitItemState();
				Rows.Add(sheetr);
			}
			TopRowOffset = 0;
			TopRowCache = BottomRowCache = -1;
			CurrentRow = -1;
		}

		protected virtual string getEditData(int row, C1DisplayColumn dc)
		{
			return GetCellText(row, dc);
		}

		/// <summary>
		/// Text of a cell as formatted by the host for the column's data source.
		/// </summary>
		internal virtual string GetCellText(int row, C1DisplayColumn dc)
		{
			return Host.GetCellString(row, dc.dataColumnSource);
		}

		internal virtual string GetCellText(int[] rows, C1DisplayColumn dc)
		{
			return Host.GetCellString(rows, dc.dataColumnSource);
		}

		/// <summary>
		/// Writes the string value through Host.SetCellValue and returns its result.
		/// </summary>
		internal virtual bool ApplyValueTranslation(int row, C1DisplayColumn dc, string s)
		{
			return Host.SetCellValue(dc.dataColumnSource, s);
		}

		internal virtual bool ApplyValueTranslation(int[] rows, C1DisplayColumn dc, string s)
		{
			return Host.SetCellValueAt(rows, dc.dataColumnSource, s);
		}
		#endregion

		#region invalidation code

		/// <summary>
		/// Repaints the header and visible cells of the display column bound to a data column, if
		/// it is in this view.
		/// </summary>
		internal void InvalidateColumnData(C1DataColumn dc)
		{
			int cindex = DisplayColumns2.IndexOf(dc);

			if ( cindex < 0 ) return;

			InvalidateHeader(cindex);
			InvalidateColumn(cindex);
		}

		/// <summary>
		/// Repaints all visible cells of an on-screen row, frozen cells included, and its record
		/// selector.
		/// </summary>
		internal void InvalidateRow(int row)
		{
			if ( row >= GetTopRow() && row <= GetBottomRow() )
			{
				for ( int i = GetFirstVisibleColumn(); i <= GetLastVisibleColumn(); i++ )
				{
					C1DisplayColumn dc = DisplayColumns2[i];

					if (dc != null && dc.Visible)
					{
						Rectangle re = GetCellRect( row, i);
						InvalidateRect(re);
					}
				}

				// frozen cells
				for (int i = 0; i < FixedColumns.Count; i ++)
				{
					C1DisplayColumn c1d = DisplayColumns2[i];
					if (c1d != null && c1d.Visible)
					{
						Rectangle re = GetCellRect(row, i);
						InvalidateRect(re);
					}
				}

				InvalidateSelectorAt(row);
			}
		}

		internal void InvalidateRowSelector(int row)
		{
			InvalidateSelectorAt(row);
		}

		/// <summary>
		/// Repaints a selector when selectors are shown; -1 means the header corner, repainted
		/// whenever selectors show.
		/// </summary>
		internal void InvalidateSelectorAt(int row)
		{
			if ( ShowRecordSelector )
			{
				if ( row == -1 || ( row >= GetTopRow() && row <= GetBottomRow() ) )
				{
					Rectangle r = getRecordSelectorRect(row);
					InvalidateRect(r);
				}
			}
		}

		internal void InvalidateActiveCell()
		{
			InvalidateCell(CurrentRow, CurrentColumn);
		}

		internal void InvalidateCurrentRowCell(C1DataColumn c1d)
		{
			InvalidateCellFor(CurrentRow, c1d);
		}

		/// <summary>
		/// Repaints one cell of an on-screen row when its column is frozen or in the visible range.
		/// </summary>
		internal void InvalidateCellFor(int row, C1DataColumn c1d)
		{
			if ( row >= GetTopRow() && row <= GetBottomRow() )
			{
				int indx = DisplayColumns2.IndexOf(c1d);
				if ( (indx >= GetFirstVisibleColumn() && indx <= GetLastVisibleColumn()) || indx < FixedColumns.Count )
				{
					InvalidateCell(row, indx);
				}
			}
		}
		#endregion

		#region layout

		/// <summary>
		/// Starts all areas from ClientBounds and takes the title band off the top of the data
		/// area; left-to-right then removes the selector column, and right-to-left shifts the data
		/// area past a visible vertical bar and narrows it by 1 pixel.
		/// </summary>
		protected virtual void computeRectAreas()
		{
			DataArea = HeaderArea = ClientBounds;

			if ( TitleText.Length != 0 )
			{
				DataArea.Y += TitleHeight;
				DataArea.Height -= TitleHeight;
			}

			if ( Host.RightToLeft == RightToLeft.No )
			{
				DataArea.X += RecordSelectorWidth2;
				DataArea.Width -= RecordSelectorWidth2;
				return;
			}

			DataArea.X += VerticalScrollBar.VisibilityFlag ? VerticalScrollBar.Width : 0;
			DataArea.Width -= 1;
		}

		/// <summary>
		/// The header band is the top HeaderHeight of what is left, and the data area starts below
		/// it.
		/// </summary>
		protected virtual void computeColHeaderArea()
		{
			HeaderArea = DataArea;
			if ( ShowColumnHeaders )
			{
				HeaderArea.Height = HeaderHeight;
				DataArea.Y += HeaderHeight;
				DataArea.Height -= HeaderHeight;
			}
		}

		/// <summary>
		/// The footer band sits at the bottom of the data area; with data 60 to 400 and
		/// FooterHeight 20 it spans 380 to 401 and the data area ends at 380.
		/// </summary>
		protected virtual void computeColFooterArea()
		{
			FooterArea = DataArea;
			if ( ShowColumnFooters )
			{
				FooterArea.Height = FooterHeight + 1;
				FooterArea.Y = DataArea.Bottom - FooterHeight;
				DataArea.Height -= FooterArea.Height - 1;
			}
		}

		internal void SubtractScrollBars()
		{
			if ( VerticalScrollBar != null && VerticalScrollBar.VisibilityFlag )
				DataArea.Width -= VerticalScrollBar.Width;
			if ( HorizontalScrollBar != null && HorizontalScrollBar.VisibleFlag )
				DataArea.Height -= HorizontalScrollBar.Height;
		}

		internal virtual void RefreshLayoutAfterClear()
		{
			RecalculateLayout();
		}

		/// <summary>
		/// Areas are computed in order, and bars are subtracted before the footer so the footer
		/// sits above a horizontal bar.
		/// </summary>
		internal void ComputeLayout()
		{
			this.computeRectAreas();
			this.computeColHeaderArea();
			this.SubtractScrollBars();
			this.computeColFooterArea();
		}

		internal virtual void SubtractBarSpace()
		{
			if ( VerticalScrollBar.VisibilityFlag )
				DataArea.Width -= VerticalScrollBar.Width;
			if ( HorizontalScrollBar.VisibleFlag )
				DataArea.Height -= HorizontalScrollBar.Height;
		}

		/// <summary>
		/// Full layout pass: guards against no host, an empty pane, column rebuilding and re-entry,
		/// then computes areas, columns and rows, fixes scroll positions that no longer fit,
		/// updates bars and clears caches.
		/// </summary>
		internal virtual void RecalculateLayout()
		{
			if ( Host == null ) return;

			if ( ClientBounds.Height == 0 || ClientBounds.Width == 0 ) return;	// not visible

			if ( Rebuilding ) return;
			if ( Recalculating ) return;

			Recalculating = true;

			ComputeLayout();
			LayoutColumns();		// determine the overall width
			LayoutRows();		// determine the overall height
			// Reapplying the same value makes no change here, because SetScrollLeft acts only on a
			// new value.
			SetScrollLeft(ScrollLeft);

			// When the content shrank under the scroll position or fits on one page, the cached
			// top row is scrolled back into view.
			if ( TotalRowHeight < TopRowOffset || TotalRowHeight < DataArea.Height )
			{
				if ( TopRowCache != -1 )
					this.ScrollToRowIndex(TopRowCache);
			}

			// When the content end moved above the bar's page, the last row is realigned; for
			// example total 500, value 300 and page 250 satisfy 500 <= 549.
			if ( VerticalScrollBar != null && VerticalScrollBar.Visible && TotalRowHeight <= VerticalScrollBar.Value + VerticalScrollBar.LargeChange - 1 )
				this.adjustBottomRow();

			// A gap to the right of the last column is closed by right-aligning it.
			if ( GetOverhang(GetLastVisibleColumn()) < 0 )
				ScrollToColumnRightEdge(GetLastVisibleColumn());

			UpdateScrollBars();

			BottomRowCache = TopRowCache = -1;
			LastColumnCache = -1;
			if ( IsSized )
				FirstColumnCache = -1;
			Recalculating = false;
		}
		#endregion

		#region MouseMove
		internal bool IsInCaption(Point pos)
		{
			if ( this.TitleText.Length > 0 )
			{
				Rectangle r = ClientBounds;
				r.Height = TitleHeight;
				if ( r.Contains(pos) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shows a cell tip for what lies under the point: the FetchCellTips handler gets the text
		/// and a style, and a non-empty tip is placed anchored to the cell or below the cursor and
		/// kept on screen.
		/// </summary>
		internal void ShowCellTip(Point pos)
		{
			int rownum = -1;
			int records = -1;
			int colhd = -1;
			int styleCol = -1;
			bool overwrite = false;
			bool usetext = false;
			bool usetooltip = true;

			Rectangle cell = Rectangle.Empty;
			Rectangle headerrec = Rectangle.Empty;

			// The selector corner over the headers is its own area where no tip is anchored.
			if ( ShowColumnHeaders && ShowRecordSelector )
			{
				cell = HeaderArea;
				cell.Height = HeaderHeight;
				Rectangle rect = ClientRect;
				cell.X = rect.Left;
				cell.Width = this.RecordSelectorWidth2;
			}

			if ( this.Host.CaptionText.Length > 0 )
			{
				headerrec = this.Host.ClientRectangle;
				headerrec.Height = this.Host.CaptionRowHeight;
			}

			if ( this.IsInCaption(pos) )
			{
				// On the title, the selector corner or the host caption the event is still raised,
				// with no text and the plain tip style.
				overwrite = true;
				usetooltip = false;
			}
			else if ( cell.Contains(pos) || headerrec.Contains(pos) )
			{
				overwrite = true;
				usetooltip = false;
			}
			else if ( (colhd = GetHeaderColumnAt(pos)) >= 0 )
			{
				// bypass if we are sizing
				if ( GetPointArea(pos.X, pos.Y) == PointAtEnum.AtSplitSizeBox ) return;

				// rownum encodes the area for the rest of the method: -2 header, -3 footer, 0 or
				// more a data row.
				rownum = -2;
				overwrite = usetext = true;
				styleCol = colhd;
				records = GetTopRow();
			}
			else if ( (colhd = this.GetFooterColumnAt(pos)) >= 0 )
			{
				rownum = -3;
				overwrite = usetext = true;
				styleCol = colhd;
				records = GetBottomRow();
			}
			else if ( HitTest(pos, out rownum, out colhd) )
			{
				records = rownum;
				styleCol = colhd;
				overwrite = usetext = true;
			}
			else if ( this.EnterKeyAction(pos, out rownum) )
			{
				// Over a record selector the row is known but no column, so no text is offered.
				overwrite = true;
				records = rownum;
				styleCol = GetFirstVisibleColumn();
				colhd = -1;
			}
			else
			{
				rownum = colhd = -1;
				usetooltip = false;
				overwrite = false;
			}

			if ( !overwrite ) return;

			int h = Host.Splits.IndexOf(this);
			string mp = string.Empty;
			if ( usetext )
			{
				if ( rownum == -2 ) mp = this.DisplayColumns2[colhd].dataColumnSource.Caption;
				else if ( rownum == -3 ) mp = this.DisplayColumns2[colhd].dataColumnSource.FooterText;
				else mp = GetCellText(rownum, this.DisplayColumns2[colhd]);
			}
			Style s = this.CellStyle.Duplicate();
			int cnt = Rows.Count;

			if ( usetooltip )
			{
				// Anchored tips take the style of what they cover, then get tooltip colours.
				if ( rownum == -2 )
					s = DisplayColumns2[styleCol].HeadingStyle.Duplicate();
				else if ( rownum == -3 )
					s = DisplayColumns2[styleCol].FooterStyle.Duplicate();
				else if ( records < cnt && cnt > 0 )
					s = this.GetCellStyle(records, DisplayColumns2[styleCol]).Duplicate();
			}

			s.ForeColor = SystemColors.InfoText;
			s.BackColor = SystemColors.Info;

			Rectangle vp = Rectangle.Empty;

			if ( rownum == -2 )
			{
				vp = this.GetHeaderRect(colhd);
				vp.Offset(0,1);
			}
			else if ( rownum == -3 )
			{
				vp = getColumnFooterRect(colhd);
				vp.Offset(0,1);
			}
			else if ( rownum >= 0 && colhd >= 0 )
			{
				vp = GetCellRect(rownum, colhd);
				vp.Offset(-1,-1);	// needed because of MouseMove overlap
			}

			bool cellrectfits = false;
			Rectangle celltooltiprect = vp;
			if ( !vp.IsEmpty )
			{
				// check the size of the text against the cell
				Graphics graphics = Host.CreateGraphics();
				Rectangle workingArea = SystemInformation.WorkingArea;
				SizeF fs = s.MeasureText(graphics, mp, workingArea.Size);

				// Two pixels of slack for the measured text width.
				fs.Width += 2f;

				Size sizeoftext = Size.Ceiling(fs);

				// cellrectfits tells the handler whether the text already fits inside the cell.
				if ( sizeoftext.Height <= vp.Size.Height )
				{
					if ( sizeoftext.Width <= vp.Size.Width )
					{
						cellrectfits = true;
					}
				}
				graphics.Dispose();

				// With a tip width setting other than -1, the tip rectangle takes the text size.
				if ( Host._cellTipsWidth != -1 )
				{
					vp.Size = sizeoftext;
				}
			}

			FetchCellTipsEventArgs a_1 = new FetchCellTipsEventArgs(h, colhd, rownum, mp, cellrectfits, s );

			Host.RaiseFetchCellTips(a_1);

			if ( a_1.CellTip.Length > 0 )
			{
				global::ToolTipWindow ztt = Host.CellTip;

				int hnd = 0;

				// a fixed tip width was specified
				if ( Host._cellTipsWidth > 0 )
					vp.Width = Host._cellTipsWidth;

				// This width is passed on as the tip width.
				hnd = vp.Width;

				// Anchored tips sit on the cell, at its right edge in right-to-left; others follow
				// the cursor.
				if ( Host.CellTipMode == CellTipEnum.Anchored & usetooltip )
				{
					if ( Host.RightToLeft == RightToLeft.Yes )
					{
						pos = new Point(celltooltiprect.Right, vp.Location.Y);
					}
					else
					{
						pos = vp.Location;
					}
					pos = this.PointToScreenPoint(pos);
				}
				else
				{
					pos = this.PointToScreenPoint(pos);
					// move the tip below the cursor
					int size = SystemInformation.CursorSize.Height;
					// Example: a 32-pixel cursor moves the tip down 16 + 8 = 24 pixels.
					pos.Y += size/2 + size/4;
				}

				vp.Location = pos;

				Style st = s.Duplicate();
				st.ForeGroundPicturePosition = ForeGroundPicturePositionEnum.TextOnly;
				if ( Host.RightToLeft == RightToLeft.Yes && colhd > -1 )
				{
					st.HorizontalAlignment = this.AdjustAlignmentForRtl(st.HorizontalAlignment, DisplayColumns2[colhd].dataColumnSource.ColumnType);
				}

				Rectangle va = SystemInformation.VirtualScreen;
				Graphics g = Host.CreateGraphics();
				SizeF tipSize = s.MeasureText(g, a_1.CellTip, va.Size);
				tipSize.Width += 2f;
				Size tiptextsize = Size.Ceiling(tipSize);
				g.Dispose();

				// Horizontal limits to the virtual screen are applied only in left-to-right.
				if ( Host.RightToLeft != RightToLeft.Yes )
				{
					if ( pos.X + tiptextsize.Width > va.Right )
					{
						if ( Host.CellTipMode == CellTipEnum.Anchored )
						{
							// An anchored tip that would overflow on the right is right-aligned to
							// the visible part of the cell when there is room, otherwise placed at
							// X 1.
							if ( vp.Left - tiptextsize.Width > va.Left )
							{
								vp.Intersect(va);
								pos.X = vp.Right - tiptextsize.Width;
							}
							else
							{
								pos.X = 1;
							}
						}
						else
						{
							pos.X = va.Right - (tiptextsize.Width + 6);
						}
					}

					if ( pos.X < va.Left )
					{
						pos.X = va.Left;
					}
				}

				// A tip that would pass the screen bottom is moved up, anchored to the cell's
				// bottom or kept 4 pixels above the screen edge.
				if ( pos.Y + tiptextsize.Height > va.Bottom )
				{
					if ( Host.CellTipMode == CellTipEnum.Anchored )
					{
						pos.Y = vp.Bottom - tiptextsize.Height;
					}
					else
					{
						pos.Y = va.Bottom - (tiptextsize.Height + 4);
					}
				}

				ztt.ShowTipAdjusted(a_1.CellTip, pos, st.Attributes, va.Size, hnd, Host.RightToLeft == RightToLeft.Yes);

				ztt.Show();
				if ( Host.OwnerControl != null )
				{
					ztt.BringToFront();

					// For hosts owned by another control, the tip is brought forward and briefly
					// focused while pinned, then focus goes back to the owner if it had it.
					bool b = Host.OwnerControl.Focused;
					ztt.IsPinned = true;
					ztt.Focus();
					ztt.IsPinned = false;
					if ( b ) Host.OwnerControl.Focus();

					if ( Host.Focused )
					{
						ztt.Focus();
					}
				}
			}
		}
		#endregion

		#region WM_PAINT
		protected virtual void clipDataRect(PaintEventArgs e)
		{
			e.Graphics.IntersectClip(DataArea);
		}

		/// <summary>
		/// Clips painting to the header band, starting at the frozen width when frozen columns
		/// exist; each ComputeFixedColumnsWidth call also re-lays out the frozen columns.
		/// </summary>
		private void ClipHeaderArea(PaintEventArgs e)
		{
			if ( FixedColumns.Count == 0 )
			{
				e.Graphics.SetClip(HeaderArea);
				return;
			}

			Rectangle r = HeaderArea;
			r.Location = new Point(this.ComputeFixedColumnsWidth(), r.Top);
			r.Width = HeaderArea.Width - this.ComputeFixedColumnsWidth();
			e.Graphics.SetClip(r);
		}

		/// <summary>
		/// Paints the pane in layers: border, title, headers, cells, footers and selectors, then
		/// split boxes, restoring the saved clip after each layer narrows it.
		/// </summary>
		internal virtual void PaintView(PaintEventArgs e)
		{
			if ( ClientRect.Width == 0 || ClientRect.Height == 0 ) return;

			Rectangle clip = e.ClipRectangle;
			this.DrawBorder(e);
			this.DrawTitle(e);

			// Graphics.Clip returns a copy, so this region keeps the clip as it was on entry.
			Region region = e.Graphics.Clip;
			if ( HeaderArea.IntersectsWith(clip) )
			{
				e.Graphics.IntersectClip(HeaderArea);
				this.DrawHeaders(e);
				e.Graphics.Clip = region;
			}

			if ( DataArea.IntersectsWith(clip) )
			{
				clipDataRect(e);
				drawCells(e);
				e.Graphics.Clip = region;
			}

			e.Graphics.SetClip(ClientRect);
			this.DrawFooters(e);
			if ( ShowRecordSelector )
				this.DrawRecordSelectorArea(e);
			e.Graphics.Clip = region;

			this.DrawSplitBoxes(e);
			e.Graphics.Clip = region;
		}
		#endregion

		#region editing by click

		/// <summary>
		/// Raises BeforeColEdit, ColEdit and BeforeColUpdate for the current cell in that order;
		/// true means no handler cancelled and the value may be written.
		/// </summary>
		private bool RaiseBeforeUpdate()
		{
			BeforeColEditEventArgs f = new BeforeColEditEventArgs(CurrentColumn, '\0');
			Host.RaiseBeforeColEdit(f);
			if ( f.Cancel ) return false;

			Host.RaiseColEdit(new ColEventArgs(CurrentColumn));

			C1DisplayColumn c1d = DisplayColumns2[CurrentColumn];
			BeforeColUpdateEventArgs c = new BeforeColUpdateEventArgs(Host.Columns.IndexOf(c1d.dataColumnSource), this.GetCellText(CurrentRow, c1d), c1d);
			Host.RaiseBeforeColUpdate(c);
			if ( c.Cancel )
				return false;

			return true;
		}

		private bool RaiseAfterUpdate()
		{
			Host.RaiseAfterColUpdate(new ColEventArgs(CurrentColumn));
			Host.RaiseAfterColEdit(new ColEventArgs(CurrentColumn));
			return true;
		}

		/// <summary>
		/// True for check box or radio button presentation and for columns that cycle values on
		/// click.
		/// </summary>
		private bool IsQuickEditColumn()
		{
			C1DataColumn c1c = DisplayColumns2[CurrentColumn].dataColumnSource;

			return c1c.ValueItems.Presentation == PresentationEnum.RadioButton ||
				c1c.ValueItems.Presentation == PresentationEnum.CheckBox ||
				c1c.ValueItems.CycleOnClick;
		}

		/// <summary>
		/// Writes the next value item after the current text when the column cycles on click;
		/// returns true whenever cycling applies, even if no next item exists or an event cancelled
		/// the write.
		/// </summary>
		private bool CycleValue()
		{
			C1DataColumn c1c = DisplayColumns2[CurrentColumn].dataColumnSource;

			if ( c1c.ValueItems.CycleOnClick && c1c.ValueItems.Values.Count > 0 )
			{
				ValueItem vic = c1c.ValueItems.GetNextItem( GetCellText(CurrentRow, DisplayColumns2[CurrentColumn]) );
				if ( vic != null )
				{
					if ( RaiseBeforeUpdate() )
					{
						ApplyValueTranslation(CurrentRow, DisplayColumns2[CurrentColumn], vic.Value);
						RaiseAfterUpdate();
					}

					invalidateCurrentCell();
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Toggles a check box cell when editing is allowed: cycling wins, a new row is added and
		/// treated as false, otherwise the displayed text is parsed as a boolean (unparseable text
		/// counts as false), inverted and written back.
		/// </summary>
		private bool ToggleCheckBox(Point a, bool dontUpdate)
		{
			C1DataColumn c1c = DisplayColumns2[CurrentColumn].dataColumnSource;

			if ( canEdit() && c1c.ValueItems.Presentation == PresentationEnum.CheckBox )
			{
				Style s = BuildCellStyle(CurrentRow, CurrentColumn, "");
				Rectangle r = GetCellBounds(CurrentRow, CurrentColumn);
				using ( Graphics g = this.Host.CreateGraphics() )
				{
					// Keyboard toggles pass dontUpdate and skip the check box hit test.
					if ( dontUpdate || c1c.ValueItems.HitTestCheckBox(a, r, g, s) )
					{
						if ( CycleValue() )
							return true;

						bool weg = true;
						string v = string.Empty;

						if ( !ReadOnlyCell && !Host.IsNewRowPending && this.IsNewRow(CurrentRow) )
						{
							if ( !Host.AddNewRecord() )
								return false;
							weg = false;
						}
						else
						{
							// translate the value into its display value
							v = GetCellText(CurrentRow, DisplayColumns2[CurrentColumn]);
							// Translated columns first map the stored value to its display value
							// before parsing.
							if ( c1c.ValueItems.Translate && c1c.ValueItems.Values.Count > 0 )
							{
								ValueItem v1 = c1c.ValueItems.FindItem(v);

								if ( v1 != null && v1.DisplayValue != null )
									v = v1.DisplayValue.ToString();
							}

							try
							{
								weg = Convert.ToBoolean(v);
							}
							catch
							{
								weg = false;
							}
						}

						weg = !weg;
						// bool.ToString gives "True" or "False", which is the value written to the
						// cell.
						v = weg.ToString();

						if ( RaiseBeforeUpdate() )
						{
							ApplyValueTranslation(CurrentRow, DisplayColumns2[CurrentColumn], v);
							RaiseAfterUpdate();
						}

						invalidateCurrentCell();
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Handles a click on a value-item cell: cycling first for non-check-box columns, then a
		/// radio item under the point or a check box toggle; returns true when the presentation is
		/// not the zero value.
		/// </summary>
		private bool HandleValueItemClick(Point a)
		{
			C1DataColumn c1c = DisplayColumns2[CurrentColumn].dataColumnSource;

			if ( !canEdit() ) return false;

			if ( c1c.ValueItems.Presentation != PresentationEnum.CheckBox && CycleValue() )
				return true;

			if ( c1c.ValueItems.Presentation != 0 )
			{
				Style s = BuildCellStyle(CurrentRow, CurrentColumn, "");
				Rectangle rz = GetCellRect(CurrentRow, CurrentColumn);
				Graphics g = this.Host.CreateGraphics();
				if ( c1c.ValueItems.Presentation == PresentationEnum.RadioButton )
				{
					ValueItem v1 = c1c.ValueItems.GetItemAt(a.X, a.Y, rz, g, s);
					if ( v1 != null )
					{
						if ( RaiseBeforeUpdate() )
						{
							ApplyValueTranslation(CurrentRow, DisplayColumns2[CurrentColumn], v1.Value);
							RaiseAfterUpdate();
						}

						invalidateCurrentCell();
					}
				}
				else
				{
					ToggleCheckBox(a, false);
				}
				g.Dispose();
				return true;
			}

			return false;
		}
		#endregion

		#region selection state

		/// <summary>
		/// Takes a snapshot of selected rows, columns and the stored flag, only when someone
		/// listens to SelChange.
		/// </summary>
		internal void SaveSelectionState()
		{
			if ( Host.HasSelChangeHandlers() )
			{
				SavedCheckState = Host.IsSelectionStored;

				int count = Host.SelectedRows.Count;
				SavedSelected.Clear();
				for (int i = 0; i < count; i++)
					SavedSelected.Add(Host.SelectedRows[i]);

				count = Host.SelectedColumns.Count;
				SavedColumns.Clear();
				for (int i = 0; i < count; i++)
					SavedColumns.Add(Host.SelectedColumns[i]);
			}
		}

		/// <summary>
		/// Raises SelChange and, if it is cancelled, puts the snapshot back; returns whether it was
		/// cancelled and always empties the snapshot.
		/// </summary>
		internal bool RestoreSelectionState()
		{
			bool cancelled = false;
			if ( Host.HasSelChangeHandlers() )
			{
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseSelChange(args);
				if ( args.Cancel )
				{
					cancelled = true;
					Host.IsSelectionStored = SavedCheckState;

					int count = SavedSelected.Count;
					Host.SelectedRows.Clear();
					for (int i = 0; i < count; i++)
						Host.SelectedRows.Add((int)SavedSelected[i]);

					count = SavedColumns.Count;
					Host.SelectedColumns.Clear();
					for (int i = 0; i < count; i++)
						Host.SelectedColumns.Add((C1DataColumn)SavedColumns[i]);
				}
				SavedSelected.Clear();
				SavedColumns.Clear();
			}
			return cancelled;
		}

		/// <summary>
		/// Clears row and column selection and the navigator anchor, as one change that SelChange
		/// can cancel.
		/// </summary>
		internal void ClearSelectionAndNotify()
		{
			this.SaveSelectionState();
			Host.IsSelectionStored = false;
			ColumnSorter.ClearSelection();
			Selector.ClearSelection();
			Host.Navigator.Reset();
			this.RestoreSelectionState();
		}
		#endregion

		#region mouse events

		internal virtual bool CanHandleClick(Point pos)
		{
			if ( this.IsActive() )
				return true;
			return false;
		}

		internal Cursor GetHeaderCursor()
		{
			return (Cursor)Frame.CursorCache[global::ImageKeys.ColSelect];
		}

		internal Cursor GetDragCursor()
		{
			return (Cursor)Frame.CursorCache[global::ImageKeys.RowSelect];
		}

		/// <summary>
		/// Ascending next when the indicator is the zero value or descending; descending when it
		/// was ascending.
		/// </summary>
		internal void ToggleSortDirection(C1DataColumn c)
		{
			SortDirEnum sd = c.sortIndicator;
			if ( sd == 0 || sd == SortDirEnum.Descending )
			{
				c.sortIndicator = SortDirEnum.Ascending;
				return;
			}
			c.sortIndicator = SortDirEnum.Descending;
		}

		/// <summary>
		/// Clears the sort indicator of every column except col.
		/// </summary>
		protected virtual void clearSort(int col)
		{
			for (int count = DisplayColumns2.Count, i = 0; i < count; i ++)
				if ( i != col ) DisplayColumns2[i].dataColumnSource.sortIndicator = SortDirEnum.None;
		}

		/// <summary>
		/// Sorts on a header click when the host supports and allows sorting and the column is a
		/// bound top-level column.
		/// </summary>
		internal virtual void SortColumnOnClick(int col)
		{
			if ( Host.IsSortSupported() && Host.IsSortAllowed )
			{
				C1DataColumn dc = DisplayColumns2[col].dataColumnSource;
				if ( dc != null && dc.propertyDescriptor != null && dc.Level == 0 )
				{
					clearSort(col);
					ToggleSortDirection(DisplayColumns2[col].dataColumnSource);
					Host.ApplyColumnSort(DisplayColumns2[col].dataColumnSource);
				}
			}
		}

		/// <summary>
		/// Handles a mouse click: ends a selection drag or pending resize, focuses this view,
		/// checks that press and release hit the same cell and lets BeforeRowColChange cancel, then
		/// handles header and footer clicks.
		/// </summary>
		internal virtual void HandleClick(Point p)
		{
			if ( DragState == global::DragMode.CellSelecting || DragState == global::DragMode.ColumnResizePending )
			{
				EndSelectionDrag();
				return;
			}

			Host.Layout.ChangeFocusedView(this);
			if ( ColumnCount == 0 ) return;

			int rownum, colHd;
			if ( HitTest(p, out rownum, out colHd) )
			{
				// only when the mouse went down on the same cell
				if ( ClickedCell.Y != rownum || ClickedCell.X != colHd ) return;

				Host.Formatter.Reset();
				Host.Formatter.Set(rownum, colHd, Host.Splits.IndexOf(this));
				CancelEventArgs args = new CancelEventArgs();
				Host.RaiseBeforeRowColChange(args);
				if ( args.Cancel ) return;
			}

			if ( HitTestColumnHeader(p, out colHd) )
			{
				Host.RaiseHeadClick(new ColEventArgs(colHd));
				// A header click raises HeadClick, changes column selection, then sorts.
				HandleColumnHeaderClick(colHd);
				SortColumnOnClick(colHd);
				ColumnHeaderClicked = true;
				return;
			}

			int footer = GetFooterColumnAt(p);
			if ( footer != -1 )
			{
				Host.RaiseFootClick(new ColEventArgs(footer));
			}
		}

		/// <summary>
		/// Clears row selection and the navigator anchor, then lets the column selection handler
		/// act on the click, as one cancellable change.
		/// </summary>
		internal void HandleColumnHeaderClick(int col)
		{
			if ( !AllowColumnResize ) return;

			this.SaveSelectionState();
			Selector.ClearSelection();
			Host.Navigator.Reset();
			ColumnSorter.HandleClick(col);
			this.RestoreSelectionState();
		}

		/// <summary>
		/// Updates hover state: popup flat mode hands off to the split tracker, themed flat mode
		/// tracks the hot cell and hot header and repaints what changes.
		/// </summary>
		internal void UpdateHover(Point p)
		{
			if ( Host.FlatMode == FlatModeEnum.Popup )
			{
				splitTracker.HandleClick(p);
				return;
			}

			if ( UseSystemFlat )
			{
				int row = -1;
				int col = -1;
				if ( this.HitTest(p, out row, out col) )
				{
					if ( hotRow != row || hotColumn != col )
					{
						if ( hotRow != -1 && hotColumn != -1 )
							this.ClearHotCell(hotRow, hotColumn);
						hotRow = row;
						hotColumn = col;
					}
					// A cell whose look does not depend on hover is not kept as the hot cell.
					if ( !this.UpdateHotCell(row, col, true) )
						hotRow = hotColumn = -1;
				}

				if ( (col = this.GetHeaderColumnAt(p)) >= 0 )
				{
					if ( hotHeader != col )
					{
						this.InvalidateHeader(col);
						this.InvalidateHeader(hotHeader);
						hotHeader = col;
					}
					return;
				}

				if ( hotHeader != -1 )
				{
					this.InvalidateHeader(hotHeader);
					hotHeader = -1;
				}
			}
		}

		/// <summary>
		/// Routes a mouse move to the active drag or to cursor tracking, then updates hover; while
		/// a cell button is held down nothing is done and false is returned.
		/// </summary>
		internal bool HandleMouseMove(MouseEventArgs e)
		{
			if ( PressedState != ButtonState.Normal ) return false;

			Point p = new Point(e.X, e.Y);
			if ( DragState == global::DragMode.ColumnResizePending || DragState == global::DragMode.ColumnResize )
				this.UpdateColumnResize(p);
			else if ( DragState == global::DragMode.RowResize )
				this.UpdateRowResize(p);
			else if ( DragState == global::DragMode.ColumnMove || DragState == global::DragMode.ColumnMovePending )
				continueMoveColumn(p);
			else if ( DragState == global::DragMode.SelectPending || DragState == global::DragMode.CellSelecting )
				this.UpdateSelectionDrag(p);
			else
				this.UpdateCursorForHeader(p);

			this.UpdateHover(p);
			return true;
		}

		internal void OnHoverIdle(Point p)
		{
		}

		/// <summary>
		/// Scrolls by wheel notches of 120: one notch is a line step, more jump that many rows as a
		/// thumb position, and the offset is kept so the last page stays full.
		/// </summary>
		internal void HandleMouseWheel(MouseEventArgs e)
		{
			if ( !VerticalScrollBar.Visible ) return;

			ScrollEventType type;
			int value = Math.Abs(e.Delta / 120);

			if ( e.Delta < 0 )
			{
				if ( value == 1 )
				{
					type = ScrollEventType.SmallIncrement;
				}
				else
				{
					// Example: three notches down from top row 10 target row 13, limited by
					// GetMaxTopRow.
					int top = this.GetTopRow() + value;
					int max = this.GetMaxTopRow();
					if ( top > max ) top = max;
					type = ScrollEventType.ThumbPosition;
					value = this.GetRowOffset(top);
				}
			}
			else if ( value == 1 )
			{
				type = ScrollEventType.SmallDecrement;
			}
			else
			{
				int top = this.GetTopRow() - value;
				if ( top < 0 ) top = 0;
				type = ScrollEventType.ThumbPosition;
				value = this.GetRowOffset(top);
			}

			int last = this.RowCount - 1;
			int height = DataArea.Height;
			int total = this.GetRowOffset(last) + this.GetRowHeight(last);
			// With content 900 and a 300-pixel page, a value of 700 becomes 600.
			if ( value + height > total )
				value = total - height > 0 ? total - height : 0;

			ScrollEventArgs args = new ScrollEventArgs(type, value);
			this.OnVerticalScroll(args);
			if ( type == ScrollEventType.ThumbPosition )
			{
				this.SetVerticalBarValue(value);
				this.SyncScroll();
			}
		}

		/// <summary>
		/// Handles a press: a non-left button ends an active drag, a cell press is remembered for
		/// HandleClick, the cursor shape left by the last move starts a column or row resize, a
		/// header press starts a button press and column move, and a footer press records its
		/// button.
		/// </summary>
		internal virtual void HandleMouseDown(MouseEventArgs e)
		{
			ClickedCell = Point.Empty;
			if ( ColumnCount == 0 ) return;

			if ( DragState == global::DragMode.ColumnMove || DragState == global::DragMode.ColumnMovePending )
			{
				if ( (e.Button & MouseButtons.Left) == 0 )
				{
					this.FinishColumnDrag(new Point(e.X, e.Y));
					return;
				}
			}

			if ( DragState == global::DragMode.ColumnResize && (e.Button & MouseButtons.Left) == 0 )
			{
				this.EndDrag();
				return;
			}

			if ( DragState == global::DragMode.RowResize && (e.Button & MouseButtons.Left) == 0 )
			{
				this.EndDrag();
				return;
			}

			MouseDownPoint = new Point(e.X, e.Y);
			int col = -1;
			int row = -1;
			bool hit = this.HitTest(MouseDownPoint, out row, out col);
			// A non-left button outside any cell is ignored.
			if ( (e.Button & MouseButtons.Left) == 0 && !hit ) return;

			if ( hit )
			{
				ClickedCell = new Point(col, row);
				if ( hotRow == row && hotColumn == col )
					this.ClearHotCell(row, col);
			}

			for (int i = this.GetTopRow(); i <= this.GetBottomRow(); i++)
			{
				if ( getRecordSelectorRect(i).Contains(MouseDownPoint) )
				{
					this.InvalidateRecordSelector(i);
					hotRecordSelector = i;
					break;
				}
			}

			// The cursor was set by UpdateCursorForHeader on the previous move, so it tells which
			// edge was grabbed.
			if ( CurrentCursor == Cursors.SizeWE || CurrentCursor == (Cursor)Frame.CursorCache[global::ImageKeys.ColSizeHorz] )
			{
				if ( DragState == 0 )
				{
					this.BeginColumnResize(MouseDownPoint);
					return;
				}
			}

			if ( CurrentCursor == Cursors.SizeNS || CurrentCursor == (Cursor)Frame.CursorCache[global::ImageKeys.ColSizeHorzDown] )
			{
				if ( DragState == 0 )
				{
					this.BeginRowResize(MouseDownPoint);
					return;
				}
			}

			if ( DragState == 0 )
			{
				if ( (col = this.GetHeaderColumnAt(MouseDownPoint)) >= 0 )
				{
					if ( DisplayColumns2[col].ButtonHeader )
					{
						PressedColumn = col;
						PressedButton = global::PressedButtonKind.b;
						this.CaptureView();
						this.InvalidateHeader(col);
					}
					if ( global::VisualStyleHelper.VisualStylesSupported )
					{
						this.InvalidateHeader(col);
						hotHeader = col;
					}
					beginMoveColumn(MouseDownPoint, col);
					return;
				}
			}

			if ( (col = this.GetFooterColumnAt(MouseDownPoint)) != -1 )
			{
				if ( DisplayColumns2[col].ButtonFooter )
				{
					PressedColumn = col;
					PressedButton = global::PressedButtonKind.c;
					this.CaptureView();
					this.InvalidateFooter(col);
				}
				if ( UseSystemFlat )
				{
					this.InvalidateFooter(col);
					hotFooter = col;
				}
			}
			else if ( this.HitTest(MouseDownPoint, out row, out col) )
			{
				this.OnCellMouseDown(MouseDownPoint, row, col);
			}
		}

		/// <summary>
		/// Ends the active drag on release, or releases a held cell button, and always clears
		/// header and footer presses and capture.
		/// </summary>
		internal virtual void HandleMouseUp(MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			if ( DragState == global::DragMode.ColumnResize )
			{
				endHorizontalResizing();
			}
			else if ( DragState == global::DragMode.RowResize )
			{
				this.EndRowResize();
			}
			else if ( DragState == global::DragMode.ColumnMove )
			{
				endMoveColumn(p);
			}
			else if ( DragState == global::DragMode.CellSelecting )
			{
				this.EndSelectionDrag();
			}
			else
			{
				DragState = global::DragMode.None;
				if ( PressedState != ButtonState.Normal )
				{
					PressedState = ButtonState.Normal;
					this.InvalidateCell(CurrentRow, CurrentColumn);
					this.ReleaseView();
				}
			}

			this.ClearHeaderPress();
			this.ReleaseView();
		}

		internal void ClearPopupHover()
		{
			if ( splitTracker != null )
				splitTracker.ReleaseHit();
		}

		/// <summary>
		/// Repaints and clears every hot element: cell, selector, header and footer.
		/// </summary>
		internal void ClearHover()
		{
			if ( hotRow != -1 && hotColumn != -1 )
				this.ClearHotCell(hotRow, hotColumn);
			hotRow = -1;
			hotColumn = -1;

			if ( hotRecordSelector != -1 )
			{
				this.InvalidateRecordSelector(hotRecordSelector);
				hotRecordSelector = -1;
			}

			if ( hotHeader != -1 )
			{
				this.InvalidateHeader(hotHeader);
				hotHeader = -1;
			}

			if ( hotFooter != -1 )
			{
				this.InvalidateFooter(hotFooter);
				hotFooter = -1;
			}
		}

		internal bool ClearHotCell(int row, int col)
		{
			return this.UpdateHotCell(row, col, false);
		}

		/// <summary>
		/// With check false the cell is always repainted; with true only value-item cells and
		/// button cells pressed or current are, since only those change look on hover; returns
		/// whether it repainted.
		/// </summary>
		internal bool UpdateHotCell(int row, int col, bool check)
		{
			bool invalidate = true;
			if ( check )
			{
				C1DisplayColumn c1d = DisplayColumns2[col];
				invalidate = c1d.DataColumn.ValueItems.Presentation != 0;
				invalidate = invalidate || (c1d.IsOverlay || c1d.IsFocused) && (c1d.IsPressed || this.IsCurrentCell(row, col));
			}

			if ( invalidate )
				this.InvalidateCell(row, col);

			return invalidate;
		}

		/// <summary>
		/// Moves the hot-tracked row and repaints old and new rows; in check box mode the current
		/// row follows the hot row.
		/// </summary>
		internal void SetHighlightRow(int row)
		{
			int old = HighlightRow;
			HighlightRow = row;
			if ( Host._hotTracking )
			{
				if ( Host.SelectionMode == SelectionModeEnum.CheckBox && CurrentRow != HighlightRow )
				{
					this.InvalidateRow(CurrentRow);
					CurrentRow = HighlightRow;
				}
				this.InvalidateRow(old);
				this.InvalidateRow(row);
			}
		}

		internal void ClearHighlightRow()
		{
			int old = HighlightRow;
			HighlightRow = -1;
			if ( Host._hotTracking )
				this.InvalidateRow(old);
		}

		internal void ClearAllHover()
		{
			this.ClearHighlightRow();
			if ( Host.FlatMode == FlatModeEnum.Popup )
				this.ClearPopupHover();
			if ( UseSystemFlat )
				this.ClearHover();
		}

		internal void AutoSizeOnDoubleClick(Point p)
		{
			if ( DragState == global::DragMode.ColumnResizePending )
			{
				C1DisplayColumn c1d = DisplayColumns2[ResizingColumn];
				this.AutoSizeColumn(c1d);
			}
		}

		internal virtual void OnHighlightLost()
		{
			this.ClearHighlightRow();
		}
		#endregion

		#region key events

		/// <summary>
		/// Dispatches navigation keys with modifiers masked out, so Shift+arrow still moves and
		/// ExtendSelection then reads Shift itself.
		/// </summary>
		internal virtual void HandleKeyDown(KeyEventArgs e)
		{
			Keys key = e.KeyData;
			switch (key & ~(Keys.Shift | Keys.Control | Keys.Alt))
			{
				case Keys.Down:
					this.HandleCancel();
					return;
				case Keys.Next:
					keyPgDown();
					return;
				case Keys.Up:
					keyUp();
					return;
				case Keys.Prior:
					keyPgUp();
					return;
				case Keys.Right:
					keyRight();
					return;
				case Keys.Left:
					keyLeft();
					return;
				case Keys.Home:
					keyHome();
					return;
				case Keys.End:
					keyEnd();
					return;
				case Keys.Delete:
					Host.DeleteSelectedRow();
					return;
			}
		}

		internal void OnKeyDownIdle(KeyEventArgs e)
		{
		}

		/// <summary>
		/// Escape goes to the frame. Tab and Shift+Tab move right and left. Enter is turned into an
		/// arrow key as Host.directionAfterEnter selects, and space cycles or toggles the current value.
		/// </summary>
		internal virtual void HandleKeyPress(KeyPressEventArgs e)
		{
			if ( e.KeyChar == '\u001b' )
			{
				Host.CancelCellEdit(DisplayColumns2[CurrentColumn].dataColumnSource);
				return;
			}

			if ( e.KeyChar == '\t' )
			{
				// Shift+Tab evaluates a left move first; unless BeforeRowColChange is cancelled,
				// the move is applied even when evaluation found no target.
				if ( (Control.ModifierKeys & Keys.Shift) != 0 )
				{
					Host.Formatter.Reset();
					if ( keyLeft(e.KeyChar, true) )
					{
						CancelEventArgs args = new CancelEventArgs();
						Host.RaiseBeforeRowColChange(args);
						if ( args.Cancel ) return;
					}
					keyLeft(e.KeyChar, false);
					return;
				}
				keyRight();
				return;
			}

			if ( e.KeyChar == '\r' )
			{
				// A zero direction setting leaves Enter unhandled; other settings become an arrow
				// key, Down unless left, right or up is chosen.
				if ( Host.directionAfterEnter != 0 )
				{
					Keys key = Keys.Down;
					switch (Host.directionAfterEnter)
					{
						case C1.Win.GaldaTia.DirectionAfterEnterEnum.MoveLeft:
							key = Keys.Left;
							break;
						case C1.Win.GaldaTia.DirectionAfterEnterEnum.MoveRight:
							key = Keys.Right;
							break;
						case C1.Win.GaldaTia.DirectionAfterEnterEnum.MoveUp:
							key = Keys.Up;
							break;
					}
					KeyEventArgs args = new KeyEventArgs(key);
					HandleKeyDown(args);
				}
			}
			else if ( !char.IsControl(e.KeyChar) && canEdit() && e.KeyChar == ' ' )
			{
				// Space first tries cycling and otherwise toggles the check box without a hit
				// test.
				if ( !this.CycleValue() )
					this.ToggleCheckBox(Point.Empty, true);
			}
		}
		#endregion

		#region host helpers

		/// <summary>
		/// True when the host has focus, focus is forced, or ReadOnlyCell is set.
		/// </summary>
		internal bool IsActive()
		{
			return Host.Focused || ForceFocus || ReadOnlyCell;
		}

		/// <summary>
		/// Cursor changes go through the host's cursor stack, pushed here and popped by
		/// ResetCursor.
		/// </summary>
		internal void SetCursor(Cursor cursor)
		{
			Host.PushCursor(cursor);
		}

		internal void ResetCursor()
		{
			Host.PopCursor();
		}

		internal Point PointToScreenPoint(Point p)
		{
			return Host.PointToScreen(p);
		}

		internal Point PointToClientPoint(Point p)
		{
			return Host.PointToClient(p);
		}

		internal Rectangle RectToScreen(Rectangle r)
		{
			return Host.RectangleToScreen(r);
		}

		internal Rectangle RectToClient(Rectangle r)
		{
			return Host.RectangleToClient(r);
		}

		internal void InvalidateHost()
		{
			if ( Host != null )
				Host.Invalidate();
		}

		internal void InvalidateClientArea()
		{
			if ( Host != null )
				Host.Invalidate(ClientBounds);
		}

		internal void InvalidateRect(Rectangle r)
		{
			if ( Host != null )
				Host.Invalidate(r);
		}

		internal void InvalidateRegion(Region r)
		{
			if ( Host != null )
				Host.Invalidate(r);
		}

		internal void UpdateHost()
		{
			if ( Host != null )
				Host.Update();
		}

		/// <summary>
		/// Locks mouse handling to this view through the host layout until ReleaseView.
		/// </summary>
		internal void CaptureView()
		{
			if ( Host != null )
				Host.Layout.LockView(this);
		}

		internal void ReleaseView()
		{
			if ( Host != null )
				Host.Layout.UnlockView();
		}

		/// <summary>
		/// Header and title heights follow the header font height plus 4 pixels, then the layout is
		/// recomputed.
		/// </summary>
		internal void OnHeaderFontChanged()
		{
			HeaderHeight = HeaderStyle.Font.Height + 4;
			TitleHeight = HeaderStyle.Font.Height + 4;
			this.RecalculateLayout();
		}

		internal void OnFooterFontChanged()
		{
			FooterHeight = FooterStyle2.Font.Height + 4;
			this.RecalculateLayout();
		}

		internal bool IsFocused
		{
			get
			{
				return Host != null && Host.Focused;
			}
		}

		internal C1DataColumn GetHostColumn(int col)
		{
			if ( Host != null )
				return Host.GetColumn(col);
			return null;
		}

		/// <summary>
		/// Classifies a point, checking title, split boxes, selector column, the size cursors,
		/// headers and footers in that order, and falls back to the data area.
		/// </summary>
		internal virtual PointAtEnum GetPointArea(int x, int y)
		{
			Point pos = new Point(x, y);

			if ( TitleText.Length > 0 )
			{
				Rectangle w = ClientBounds;
				w.Height = TitleHeight;
				if ( w.Contains(pos) ) return PointAtEnum.AtSplitHeader;
			}

			if ( AllowVerticalSplit && VerticalScrollBar.Visible )
			{
				if ( VerticalSplitRect.Contains(pos) ) return PointAtEnum.AtSplitSizeBox;
			}

			if ( AllowHorizontalSplit && HorizontalScrollBar.Visible )
			{
				if ( HorizontalSplitRect.Contains(pos) ) return PointAtEnum.AtSplitSizeBox;
			}

			if ( RecordSelectorWidth2 != 0 )
			{
				Rectangle wet = ClientRect;
				wet.Width = RecordSelectorWidth2;
				if ( Host.RightToLeft == RightToLeft.Yes )
					wet.X = ClientBounds.Right - RecordSelectorWidth2;
				if ( wet.Contains(pos) ) return PointAtEnum.AtRowSelect;
			}

			if ( CurrentCursor == Cursors.SizeNS )
				return PointAtEnum.AtRowSize;

			if ( CurrentCursor == Cursors.SizeWE )
				return PointAtEnum.AtColumnSize;

			if ( this.GetHeaderColumnAt(pos) != -1 )
				return PointAtEnum.AtColumnHeader;
			if ( this.GetFooterColumnAt(pos) != -1 )
				return PointAtEnum.AtColumnFooter;
			return PointAtEnum.AtDataArea;
		}
		#endregion

		#region style change handlers

		/// <summary>
		/// HeaderStyle inherits from BaseStyle, so a base font change resizes the header and title
		/// bands.
		/// </summary>
		internal void OnBaseStyleChanged(object sender, global::AttributeFlagsEventArgs e)
		{
			if ( e.Flag == C1.Win.GaldaTia.Styles.AttributeFlags.Font )
			{
				this.OnHeaderFontChanged();
			}
			this.InvalidateHost();
		}

		internal void OnFooterStyleChanged(object sender, global::AttributeFlagsEventArgs e)
		{
			if ( e.Flag == C1.Win.GaldaTia.Styles.AttributeFlags.Font )
			{
				this.OnFooterFontChanged();
			}
			this.InvalidateHost();
		}

		internal void OnHeaderStyleChanged(object sender, global::AttributeFlagsEventArgs e)
		{
			this.RecalculateLayout();
			this.InvalidateHost();
		}

		private void OnCellStyleChanged(object sender, global::AttributeFlagsEventArgs e)
		{
			this.InvalidateRect(ClientBounds);
		}

		private void OnRecordSelectorStyleChanged(object sender, global::AttributeFlagsEventArgs e)
		{
			if ( ShowRecordSelector )
				this.InvalidateRecordSelectors();
		}

		internal void InvalidateColumnHeaderAndFooter(C1DisplayColumn c)
		{
			int index = DisplayColumns2.IndexOf(c);
			if ( index >= 0 )
			{
				this.InvalidateHeader(index);
				this.InvalidateFooter(index);
			}
		}

		internal void InvalidateColumnCells(C1DisplayColumn c)
		{
			int index = DisplayColumns2.IndexOf(c);
			if ( index >= 0 )
				this.InvalidateColumn(index);
		}

		/// <summary>
		/// Repaints this header and the next visible one, whose left border depends on this
		/// column's divider in DrawHeaderCell.
		/// </summary>
		internal void InvalidateColumnAndNext(C1DisplayColumn c)
		{
			int index = DisplayColumns2.IndexOf(c);
			if ( index >= 0 )
			{
				this.InvalidateHeader(index);
				index = this.GetNextVisibleColumn(index + 1);
				this.InvalidateHeader(index);
			}
		}

		internal void OnColumnVisibilityChanged(C1DisplayColumn c)
		{
			int index = DisplayColumns2.IndexOf(c);
			// Only a column that is frozen or in the visible range forces a column layout and
			// repaint.
			if ( index >= this.GetFirstVisibleColumn() && index <= this.GetLastVisibleColumn() || index < FixedColumns.Count )
			{
				this.LayoutColumns();
				this.InvalidateRect(ClientRect);
			}
		}

		/// <summary>
		/// A vertical bar pushed past the host's right edge triggers a new bar layout;
		/// OnHorizontalBarMoved does the same for the bottom edge.
		/// </summary>
		private void OnVerticalBarMoved(object sender, EventArgs e)
		{
			if ( Host != null )
			{
				if ( VerticalScrollBar.Location.X + VerticalScrollBar.Width > Host.Width )
					this.UpdateScrollBars();
			}
		}

		private void OnHorizontalBarMoved(object sender, EventArgs e)
		{
			if ( Host != null )
			{
				if ( HorizontalScrollBar.Location.Y + HorizontalScrollBar.Height > Host.Height )
					this.UpdateScrollBars();
			}
		}
		#endregion

		#region first and last visible

		/// <summary>
		/// Finds and caches the first scrollable column on screen: without frozen columns, the one
		/// covering the data area's left edge, or the first visible column when it starts right of
		/// that edge.
		/// </summary>
		internal virtual int GetFirstVisibleColumn()
		{
			if ( FixedColumns.Count == 0 )
			{
				if ( FirstColumnCache != -1 ) return FirstColumnCache;

				int first = this.GetNextVisibleColumn(0);
				for (int i = 0; i < ColumnCount; i++)
				{
					C1DisplayColumn c1d = DisplayColumns2[i];
					if ( c1d != null && c1d.Visible )
					{
						int width = this.GetColumnSpan(i);
						int left = c1d.OffsetX - ScrollLeft + DataArea.Left;
						int right = left + width;
						// Example: data left 20, ScrollLeft 130, offsets 0, 100, 200 and widths
						// 100 put column 1 at -10 to 90, so column 1 is first.
						if ( i == first && left > DataArea.Left || DataArea.Left >= left && DataArea.Left < right )
						{
							FirstColumnCache = i;
							break;
						}
					}
				}
			}
			else
			{
				if ( FirstColumnCache != -1 ) return FirstColumnCache;

				int fixedCount = FixedColumns.Count;
				int first = this.GetNextVisibleColumn(fixedCount);
				int start = 0;
				for (int i = fixedCount; i < ColumnCount; i++)
				{
					C1DisplayColumn c1d = DisplayColumns2[i];
					if ( c1d != null && c1d.Visible )
					{
						if ( i == first )
							start = c1d.OffsetX;

						int width = c1d.Width + c1d.ColumnDivider.Thickness;
						int left = c1d.OffsetX - ScrollLeft;
						// With frozen columns, positions are relative to the first scrollable
						// column's start, and the first column covering that start wins.
						if ( i == first && left > 0 || left <= start && left + width > start )
						{
							FirstColumnCache = i;
							break;
						}
					}
				}
			}
			return FirstColumnCache;
		}

		/// <summary>
		/// Finds the rightmost visible column whose left edge is left of the data area's right
		/// edge; cached only without frozen columns, -2 when there are no columns.
		/// </summary>
		internal virtual int GetLastVisibleColumn()
		{
			if ( FixedColumns.Count <= 0 && LastColumnCache >= 0 ) return LastColumnCache;

			if ( ColumnCount == 0 )
				LastColumnCache = -2;
			else
				LastColumnCache = ColumnCount - 1;

			for (int i = this.GetFirstVisibleColumn(); i < ColumnCount; i++)
			{
				C1DisplayColumn c1d = DisplayColumns2[i];
				if ( c1d != null && c1d.Visible )
				{
					if ( FixedColumns.Count <= 0 )
					{
						if ( c1d.OffsetX - ScrollLeft + DataArea.Left < DataArea.Right )
							LastColumnCache = i;
					}
					else if ( i < FixedColumns.Count || i >= FrozenColumnCount )
					{
						// With frozen columns, columns between the frozen range and
						// FrozenColumnCount are skipped, matching LayoutColumns.
						if ( c1d.OffsetX - ScrollLeft + DataArea.Left < DataArea.Right )
							LastColumnCache = i;
					}
				}
			}
			return LastColumnCache;
		}

		internal C1DisplayColumn GetLastColumn()
		{
			int col = this.GetPrevVisibleColumn(ColumnCount - 1);
			if ( col >= 0 )
				return DisplayColumns2[col];
			return null;
		}

		// binary search for the row at the top of the data area
		protected virtual int findTopRow(int low, int high)
		{
			// Rows are searched by their top compared with DataArea.Top; an empty range returns 0.
			if ( low > high ) return 0;

			int mid = (high + low) / 2;
			int top = this.GetRowTop(mid);
			if ( DataArea.Top >= top && DataArea.Top < top + this.GetRowHeight(mid) )
				return mid;

			if ( top > DataArea.Top )
				return findTopRow(low, mid - 1);
			return findTopRow(mid + 1, high);
		}

		/// <summary>
		/// Cached top row; -1 when there are no rows.
		/// </summary>
		internal int GetTopRow()
		{
			if ( TopRowCache != -1 ) return TopRowCache;

			if ( this.RowCount == 0 ) return -1;

			TopRowCache = findTopRow(0, this.RowCount - 1);
			return TopRowCache;
		}

		/// <summary>
		/// First row from the top that reaches or crosses the data area bottom, cached; defaults to
		/// the last row when the rows end above it.
		/// </summary>
		internal int GetBottomRow()
		{
			if ( BottomRowCache != -1 ) return BottomRowCache;

			BottomRowCache = this.RowCount - 1;
			for (int count = this.RowCount, i = this.GetTopRow(); i < count; i++)
			{
				int top = this.GetRowTop(i);
				if ( top <= DataArea.Bottom && top + this.GetRowHeight(i) >= DataArea.Bottom )
				{
					BottomRowCache = i;
					break;
				}
			}
			return BottomRowCache;
		}

		internal int GetRowGroupIndex()
		{
			return RowGroupIndex;
		}
		#endregion

		#region accessor methods

		/// <summary>
		/// Pane rectangle minus visible scroll bars; in right-to-left the vertical bar is on the
		/// left.
		/// </summary>
		public Rectangle GetClientRect()
		{
			Rectangle r = ClientRect;
			if ( VerticalScrollBar.Visible )
			{
				r.Width -= VerticalScrollBar.Width;
				if ( Host.RightToLeft == RightToLeft.Yes )
					r.X += VerticalScrollBar.Width;
			}
			if ( HorizontalScrollBar.Visible )
				r.Height -= HorizontalScrollBar.Height;
			return r;
		}

		/// <summary>
		/// Setting the bounds first rescales sizable columns from the old to the new width when the
		/// pane is sized and not being deserialized.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal virtual Rectangle ClientRect
		{
			get
			{
				return ClientBounds;
			}
			set
			{
				if ( !m_serializing && IsSized )
				{
					this.ResizeColumnsProportionally(ClientBounds, value);
				}
				ClientBounds = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		internal virtual Border3DSide BorderSide
		{
			get
			{
				return borderSide;
			}
			set
			{
				borderSide = value;
			}
		}

		internal System.Windows.Forms.BorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				borderStyle = value;
				this.InvalidateHost();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int TopRow
		{
			get
			{
				return this.GetTopRow();
			}
			set
			{
				this.ScrollToRowIndex(value);
			}
		}

		internal int VisibleColumnCount
		{
			get
			{
				int ycols = 0;
				for (int xcol = 0; xcol < ColumnCount; xcol++)
				{
					C1DisplayColumn c1d = DisplayColumns2[xcol];
					if ( c1d != null && c1d.Visible ) ycols ++;
				}
				return ycols;
			}
		}

		internal int Level
		{
			get
			{
				return NestLevel;
			}
			set
			{
				NestLevel = value;
			}
		}

		internal int ColumnCount
		{
			get
			{
				if ( DisplayColumns2 == null ) return 0;
				return DisplayColumns2.Count;
			}
		}

		internal virtual int RowCount
		{
			get
			{
				if ( Host == null ) return 0;
				return Host.GetRowCount();
			}
		}

		/// <summary>
		/// Zero when selectors are hidden, so all geometry here can add this width unconditionally.
		/// </summary>
		internal int RecordSelectorWidth2
		{
			get
			{
				if ( !ShowRecordSelector ) return 0;
				return RecordSelectorWidth;
			}
		}

		/// <summary>
		/// Default row height including the grid line.
		/// </summary>
		internal virtual int RowHeight
		{
			get
			{
				return Host.RowHeight + GridLineSettings.Thickness;
			}
		}

		/// <summary>
		/// Setting it changes the host row height for every pane, then refreshes the splits.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal int DefaultRowHeight
		{
			get
			{
				return Host.RowHeight;
			}
			set
			{
				this.SetRowHeight(value);
				Host.Layout.RefreshSplits();
				this.InvalidateHost();
			}
		}

		internal Cursor CurrentCursor
		{
			get
			{
				return Host.Cursor;
			}
		}

		/// <summary>
		/// Border thickness used for split box sizes: 1 for FixedSingle, 2 for Fixed3D, else 0.
		/// </summary>
		internal int BorderWidth
		{
			get
			{
				int width = 0;
				System.Windows.Forms.BorderStyle style = BorderStyle;
				if ( style == System.Windows.Forms.BorderStyle.FixedSingle )
					width = 1;
				else if ( style == System.Windows.Forms.BorderStyle.Fixed3D )
					width = 2;
				return width;
			}
		}

		internal bool HasVerticalSplit
		{
			get
			{
				return AllowVerticalSplit && VerticalScrollBar.Visible;
			}
		}

		/// <summary>
		/// Split box at the top of the vertical bar: bar wide and BorderWidth * 2 + 2 high, 6
		/// pixels with a 3D border.
		/// </summary>
		internal Rectangle VerticalSplitRect
		{
			get
			{
				Rectangle r = ClientBounds;
				r.Location = new Point(HeaderArea.Right - VerticalScrollBar.Width, HeaderArea.Top);
				r.Height = BorderWidth * 2 + 2;
				r.Width = VerticalScrollBar.Width;
				return r;
			}
		}

		internal bool HasHorizontalSplit
		{
			get
			{
				return AllowHorizontalSplit && HorizontalScrollBar.Visible;
			}
		}

		/// <summary>
		/// Split box at the left of the horizontal bar: bar high and BorderWidth * 2 + 2 wide.
		/// </summary>
		internal Rectangle HorizontalSplitRect
		{
			get
			{
				Rectangle r = ClientBounds;
				r.Location = new Point(ClientBounds.Left, ClientBounds.Bottom - HorizontalScrollBar.Height);
				r.Height = HorizontalScrollBar.Height;
				r.Width = BorderWidth * 2 + 2;
				return r;
			}
		}

		/// <summary>
		/// Changing either split flag re-lays out the scroll bars, which make room for the split
		/// box.
		/// </summary>
		internal bool AllowHorizontalSplit
		{
			get
			{
				return allowHorizontalSplit;
			}
			set
			{
				if ( allowHorizontalSplit != value )
				{
					allowHorizontalSplit = value;
					this.UpdateScrollBars();
				}
			}
		}

		internal bool AllowVerticalSplit
		{
			get
			{
				return allowVerticalSplit;
			}
			set
			{
				if ( allowVerticalSplit != value )
				{
					allowVerticalSplit = value;
					this.UpdateScrollBars();
				}
			}
		}

		internal C1.Win.CybeLor.Util.GridLines GridLineSettings
		{
			get
			{
				return Host.GetGridLines();
			}
		}

		private bool IsScrollTracking
		{
			get
			{
				return Host.ScrollTrack;
			}
		}

		protected virtual bool AllowAddNew
		{
			get
			{
				return Host.AllowAddNew;
			}
		}

		internal bool IsHostReady
		{
			get
			{
				return Host != null && Host.IsInitialized;
			}
		}

		internal bool IsNewRowCurrent()
		{
			return this.IsNewRow(CurrentRow);
		}

		/// <summary>
		/// With add-new allowed, the last row index is the new row.
		/// </summary>
		internal bool IsNewRow(int row)
		{
			if ( AllowAddNew && row == this.RowCount - 1 )
				return true;
			return false;
		}

		/// <summary>
		/// Adds an add-new row state at the end, or removes the last row state, then re-lays out.
		/// </summary>
		internal void AddOrRemoveNewRow(bool add)
		{
			if ( add )
			{
				global::SplitItemState item = new global::SplitItemState();
				Rows.Add(item);
			}
			else
			{
				int count = Rows.Count;
				Rows.RemoveAt(count - 1);
			}
			this.RecalculateLayout();
		}

		/// <summary>
		/// Removes and disposes the display column bound to a data column, keeps CurrentColumn
		/// within range, re-lays out and repaints.
		/// </summary>
		internal void RemoveColumn(C1DataColumn dc)
		{
			try
			{
				int index = DisplayColumns2.IndexOf(dc);
				if ( index != -1 )
				{
					C1DisplayColumn c1d = DisplayColumns2[index];
					DisplayColumns2.RemoveAt(index);
					c1d.Dispose();
					if ( CurrentColumn >= DisplayColumns2.Count )
						CurrentColumn = DisplayColumns2.Count - 1;
					this.RecalculateLayout();
					this.InvalidateRect(ClientBounds);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Appends a display column; it becomes visible only once the host is initialized, and the
		/// layout is not recomputed here.
		/// </summary>
		internal void AddColumn(C1DataColumn dc)
		{
			C1DisplayColumn c1d = this.CreateDisplayColumn(dc);
			DisplayColumns2.AddColumn(c1d);
			if ( CurrentColumn < 0 )
				CurrentColumn = 0;
			if ( IsHostReady )
				c1d.Visible = true;
		}

		internal void ClearColumns()
		{
			DisplayColumns2.Clear();
			this.RecalculateLayout();
			this.InvalidateRect(ClientBounds);
		}

		internal bool UseSystemFlat
		{
			get
			{
				return Host.FlatMode == FlatModeEnum.System && global::VisualStyleHelper.VisualStylesSupported;
			}
		}

		/// <summary>
		/// Converts the point to a content offset below the header band plus the scroll offset and
		/// finds the row containing it; when none does, returns the last index (-1 with no rows);
		/// for example Y 100, header at 20 with height 22 and offset 60 give 118.
		/// </summary>
		internal int GetRowAtPoint(Point p)
		{
			int offset = p.Y - HeaderArea.Y - HeaderArea.Height + TopRowOffset;
			for (int i = 0; i < Rows.Count; i++)
			{
				if ( offset >= Rows[i].Y && offset < Rows[i].Y + this.GetRowHeight(i) )
					return i;
			}
			return Rows.Count - 1;
		}

		/// <summary>
		/// Delegate used to run OnScrollTimerTick on the UI thread through Host.Invoke.
		/// </summary>
		private delegate void InvokeHandler();
		#endregion
	}
}
